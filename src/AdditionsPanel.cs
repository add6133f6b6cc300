/*
 * Fills a scroll content area with one row per player addition each time the panel is enabled,
 * creating only the rows beyond those already present.
 */
using System.Linq;
using UnityEngine;

public class AdditionsPanel : MonoBehaviour
{
    public GameObject AdditionPrefab;
    public RectTransform ContentRef;

    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        var keys =
            (Assets.Scripts.Controllers.PlayerDataController.Instance.Additions.Keys).ToList();
        // Starting at the child count pairs each new row with the key at the same index; e.g. 3
        // rows and 5 additions adds rows for keys 3 and 4.
        for (int i = ContentRef.childCount;
            i < Assets.Scripts.Controllers.PlayerDataController.Instance.Additions.Count;
            ++i)
        {
            GameObject an = Instantiate(AdditionPrefab);
            an.transform.SetParent(ContentRef, false);
            var item = an.GetComponent<Assets.AdditionItem>();
            item.SetAddition(
                Assets.Scripts.Controllers.PlayerDataController.Instance.Additions[keys[i]]);
        }
    }
}
