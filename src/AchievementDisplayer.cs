/*
 * Shows achievement banners. On start the holder slides off to local x -1000. Each unlock creates
 * a banner under the holder, tinted by the achievement's tier color.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDisplayer : MonoBehaviour {

    public GameObject AchievementPrefab;
    public Color[] bron_silv_gold;
    void Start()
    {
        LeanTween.moveLocalX(gameObject, -1000, 0.1f);
    }
    public void UnlockAchievement(Sprite s, Achievement a)
    {
        AchievementScript go = Instantiate(AchievementPrefab.GetComponent<AchievementScript>());
        go.transform.SetParent(gameObject.transform, false);

        // The Achievement value, cast to int, indexes bron_silv_gold, so the array needs one color
        // per value.
        go.SetUp(s, bron_silv_gold[(int)a]);
    }
}
