/*
 * Switches the shop between the husky and scarf tabs. It tweens the two panels between a shown and
 * a hidden anchored position over 0.5 s and disables the button of the tab on screen. The tab
 * buttons and swipes share the firstActive state, so a swipe flips to whichever tab was not last
 * selected.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleGroupManager : MonoBehaviour {

    public Button huskyButton;
    public Button scarfButton;

    public GameObject huskyPanel;
    public GameObject scarfPanel;

    private RectTransform rtHuskyPanel;
    private RectTransform rtScarfPanel;

    private Vector2 activePosition;
    private Vector2 inactivePosition;

    /// <summary>
    /// Tracks which tab a swipe toggles from; the tab buttons' clicks update it too.
    /// </summary>
    private bool firstActive = true;
	// Use this for initialization
	void Start ()
	{
	    rtHuskyPanel = huskyPanel.GetComponent<RectTransform>();
	    rtScarfPanel = scarfPanel.GetComponent<RectTransform>();

	    // The shown and hidden positions come from where the husky and scarf panels start, so the
	    // scene must begin with the husky tab in view.
	    activePosition = rtHuskyPanel.anchoredPosition;
	    inactivePosition = rtScarfPanel.anchoredPosition;

	    huskyButton.onClick.AddListener(HuskyClicked);
	    scarfButton.onClick.AddListener(ScarfClicked);
	}

    private void HuskyClicked()
    {
        LeanTween.move(rtHuskyPanel, activePosition, 0.5f);
        LeanTween.move(rtScarfPanel, inactivePosition, 0.5f);

        huskyButton.interactable = false;
        scarfButton.interactable = true;
        firstActive = true;
    }

    private void ScarfClicked()
    {
        LeanTween.move(rtHuskyPanel, inactivePosition, 0.5f);
        LeanTween.move(rtScarfPanel, activePosition, 0.5f);

        huskyButton.interactable = true;
        scarfButton.interactable = false;
        firstActive = false;
    }

    /// <summary>
    /// Used by swipes: plays the click sound and flips to the tab that is not currently selected.
    /// </summary>
    void SwitchPositions()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        if(firstActive) ScarfClicked(); else HuskyClicked();
    }


    public void OpenLeft()
    {
        SwitchPositions();
    }

    public void OpenRight()
    {
        SwitchPositions();
    }
}
