/*
 * Opens links from the about menu with a click sound; a value starting with "#" is treated as an
 * email address and opened as a mailto link with a fixed subject.
 */
using UnityEngine;

namespace Assets
{
    public class AboutMenuPanel : MenuPanel
    {
        public void OpenURL(string url)
        {
            SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
            if (url.StartsWith("#"))
            {
                Application.OpenURL("mailto:" + url.Substring(1) + "?subject=Question%20For%20Husky%20Team");
            }
            else
            {
                Application.OpenURL(url);
            }
        }
    }
}
