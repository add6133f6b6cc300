using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The continue offer after a crash: continuing spends a Revive and goes on with the run; declining
/// ends it.
/// </summary>
public class PreEndInGamePanel : InGamePanel
{
    public Button ContinueButton;
    public Text RevivesText;

    public event System.Action<bool> VerdictGot;

    public override void Activate()
    {
        base.Activate();
        // The Revive is offered only while one is owned.
        ContinueButton.interactable = PlayerDataController.Instance.CountOfRecoveries > 0;
        RevivesText.text = PlayerDataController.Instance.CountOfRecoveries.ToString();
    }

    public void ContinueClicked()
    {
        if (PlayerDataController.Instance.CountOfRecoveries <= 0)
            return;
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        PlayerDataController.Instance.UseRecovery();
        VerdictGot?.Invoke(true);
    }

    public void DeclineClicked()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        VerdictGot?.Invoke(false);
    }
}
