using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The first run's tutorial: the run waits while it shows, until the player taps it; it is then
/// marked seen for good.
/// </summary>
public class TutorialScript : MonoBehaviour, IPointerClickHandler
{
    public static bool IsSeen
    {
        get { return PlayerPrefs.GetInt("TutorialSeen", 0) == 1; }
    }

    public bool IsTutorialActive { get; private set; }

    public void StartTutorial()
    {
        gameObject.SetActive(true);
        IsTutorialActive = true;
        Time.timeScale = 0;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        IsTutorialActive = false;
        Time.timeScale = 1;
        PlayerPrefs.SetInt("TutorialSeen", 1);
        gameObject.SetActive(false);
    }
}
