using UnityEngine;

/// <summary>
/// The first run's tutorial: it shows until the player taps, and is then marked seen for good.
/// </summary>
public class TutorialScript : MonoBehaviour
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

    private void Update()
    {
        if (!IsTutorialActive)
            return;
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began))
        {
            IsTutorialActive = false;
            PlayerPrefs.SetInt("TutorialSeen", 1);
            gameObject.SetActive(false);
        }
    }
}
