using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets
{
    /// <summary>
    /// The main menu: its buttons open the other panels and start a run.
    /// </summary>
    public class MainMenuPanel : MenuPanel
    {
        /// <summary>
        /// Takes the MenuPanelType as a number, so a button can bind it.
        /// </summary>
        public void OpenPanel(int panel)
        {
            MenuPanelManagerReference.SwitchScreens((MenuPanelType)panel);
        }

        public void Play()
        {
            SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
            SceneManager.LoadScene("game2");
        }
    }
}
