/*
 * Fills the scarves list each time the panel is enabled, creating one ScarfItem for each unlocked
 * scarf in PlayerDataController that has no item yet. Items are never removed, so the list grows
 * as scarves unlock. Clicking an item calls PlayerDataController.ChangeScarf and resets ScarfName
 * to "SCARVES".
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class ScarvesPanel : MonoBehaviour {

    public GameObject ScarfPrefab;

    private List<Assets.ScarfItem> scarfItems = new List<Assets.ScarfItem>();

    public RectTransform ContentRef;

    private Assets.ScarfItem _currentScarf;
    public Text ScarfName;


	// Use this for initialization

	void Awake () {
       
        
	}

    void OnEnable()
    {

        // Collected once before the loop, from the items created on earlier enables.
        var added = scarfItems.Select(x => x.Scarf).ToList();

        for (int i = 0; i < PlayerDataController.Instance.Scarves.Count; i++)
        {
            if (!added.Contains(PlayerDataController.Instance.Scarves[i]) && PlayerDataController.Instance.Scarves[i].IsUnlocked)
            {
                scarfItems.Add(Instantiate(ScarfPrefab).GetComponent<Assets.ScarfItem>());

                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position.
                scarfItems.Last().transform.SetParent(ContentRef,false);

                scarfItems.Last().CurrentScarfChanged += PlayerDataController.Instance.ChangeScarf;
                scarfItems.Last().CurrentScarfChanged += (s) =>
                {
                    ScarfName.text = "SCARVES";
                };
                scarfItems.Last().SetScarf(PlayerDataController.Instance.Scarves[i]);
            }
        }
    }
}
