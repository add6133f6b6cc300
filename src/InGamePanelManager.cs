/*
 * Switches the end-of-run panels and side menus. Child panels found in Start are used by index: 0
 * during play, 1 as the pre-end verdict panel and 2 after the run. Ending a run moves from panel 0
 * to panel 1. The verdict then either returns to 0 and raises GameContinued, or goes on to 2.
 */
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class InGamePanelManager : MonoBehaviour
{
    private List<InGamePanel> _inGamePanels;
    public PlayerScore PlayerScore;
    public BonesMenuPanel bonesMenuPanel;
    public AboutMenuPanel aboutMenuPanel;
    /// <summary>
    /// These static flags are shared across instances and keep their value when the scene reloads.
    /// </summary>
    public static bool bonesIsUp;
    public static bool aboutIsUp = false;
    public Button BonesButton;

    public event System.Action GameContinued;

    void Start()
    {
        // Passing true includes inactive children, so hidden panels are found. The hierarchy order
        // sets the indices used below.
        _inGamePanels = transform.GetComponentsInChildren<InGamePanel>(true).ToList();
        PlayerScore.GameEnded += OnGameEnded;
        PlayerScore.RegisterContinue(this);
        ((PreEndInGamePanel) _inGamePanels[1]).VerdictGot += OnVerdictGot;
    }

    private void OnGameEnded()
    {
        print("Deactivating " + _inGamePanels[0].name);
        _inGamePanels[0].Deactivate();
        print("Activating " + _inGamePanels[1].name);
        _inGamePanels[1].Activate();
    }

    private void OnDestroy()
    {
        ((PreEndInGamePanel) _inGamePanels[1]).VerdictGot -= OnVerdictGot;
        PlayerScore.GameEnded -= OnGameEnded;
        // Destroying this manager also runs the player data controller's own teardown.
        PlayerDataController.Instance.OnDestroy();
    }

    private void OnVerdictGot(bool shouldContinue)
    {
        _inGamePanels[1].Deactivate();
        if (shouldContinue)
        {
            _inGamePanels[0].Activate();
            GameContinued?.Invoke();
        }
        else
            _inGamePanels[2].Activate();
    }
    
    public void SwitchToBonesStore()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        AppAdvisory.SharingSystem.VSSHARE.self.gameObject.SetActive(false);
        // The bones button stays disabled, and the sharing object hidden, until
        // SwitchBackToDeathScreen turns them back on.
        BonesButton.interactable = false;
        bonesMenuPanel.gameObject.SetActive(true);
        bonesIsUp = true;
    }

    public void SwitchBackToDeathScreen()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        BonesButton.interactable = true;
        AppAdvisory.SharingSystem.VSSHARE.self.gameObject.SetActive(true);
        bonesMenuPanel.gameObject.SetActive(false);
        bonesIsUp = false;
    }

    public void SwitchToAbout()
    {
        AppAdvisory.SharingSystem.VSSHARE.self.gameObject.SetActive(false);
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        aboutMenuPanel.gameObject.SetActive(true);
        aboutIsUp = true;
    }

    /// <summary>
    /// Like SwitchBackToDeathScreen, this turns sharing back on.
    /// </summary>
    public void SwitchFromAbout()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        AppAdvisory.SharingSystem.VSSHARE.self.gameObject.SetActive(true);
        aboutMenuPanel.gameObject.SetActive(false);
        aboutIsUp = false;
    }
}
