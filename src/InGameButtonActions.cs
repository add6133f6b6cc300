/*
 * Declares restart, menu and continue yes/no button handlers, each with an empty body.
 */
using UnityEngine;

public class InGameButtonActions : MonoBehaviour
{
    private InGamePanelManager _inGamePanelManager;

    void Start()
    {
    }

    public void RestartClicked()
    {
    }

    public void MenuClicked()
    {
    }

    public void ContinueYesClicked()
    {
    }

    public void ContinueNoClicked()
    {
    }
}
