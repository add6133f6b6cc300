using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The first run's tutorial: it shows until the player taps it, and is then marked seen for good.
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
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        IsTutorialActive = false;
        PlayerPrefs.SetInt("TutorialSeen", 1);
        gameObject.SetActive(false);
    }
}
