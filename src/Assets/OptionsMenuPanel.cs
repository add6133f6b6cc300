/*
 * Options screen that wires each settings control's change event to the matching
 * GeneralDataController handler in Awake. It also runs two timed overlays used by
 * GraphicsSettings: TryToChange flashes the panel for half a second, and ShowGraphicsError shows
 * the error object for two seconds. The timers use Invoke by method name, so the invoked methods
 * must keep their names.
 */
using UnityEngine;
using Assets.Scripts.Controllers;
using UnityEngine.UI;

namespace Assets
{
    public class OptionsMenuPanel : MenuPanel
    {
        public GameObject panel;

        int frames;
        private bool panelAcitve;
        private Text text;

        public GameObject ErrorGraphicsTest;
        public SoundSettings soundSettings;
        public MusicSettings musicSettings;
        public VibrationsSettings vibrationsSettings;
        public FacebookSettings facebookSettings;
        public SocialSettings socialSettings;
        public ScreenSettings screenSettings;
        public GraphicsSettings graphicsSettings;
        private VerticalLayoutGroup vlg;
        public GameObject Space;
        private bool isInited;

        public void Awake()
        {

         
            // The spacer shows only when the screen is at least 1.5 times taller than wide. A
            // 1080x1920 portrait screen gives 1.78 and shows it; 768x1024 gives 1.33 and hides it.
            Space.SetActive(((float)Screen.height / Screen.width) < 1.5f ? false : true);
            this.vlg = GetComponentInChildren<VerticalLayoutGroup>();
            this.vlg.CalculateLayoutInputVertical();


            this.text = panel.GetComponentInChildren<Text>();
            // Every later SettingsChanged call on each control reaches its data-controller handler
            // through these subscriptions.
            this.soundSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Sounds;
            this.musicSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Music;
            this.vibrationsSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Vibrations;
            this.facebookSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Facebook;
            this.socialSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Social;
            this.screenSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Screen;
            this.graphicsSettings.SettingsChangedEvent +=
                GeneralDataController.Instance.ApplyChange_Graphics;
        }

        public void DeactivateText()
        {
            ErrorGraphicsTest.SetActive(false);
        }

        public override void Activate()
        {
            base.Activate();
        }

        private void ChangeSettingsDelayed()
        {
        }

        public void HidePanel()
        {
            if (panelAcitve)
            {
                this.panel.SetActive(false);
                this.panelAcitve = false;
            }
        }

        public void TryToChange()
        {
            // The first call only marks the panel as initialized and shows nothing. Each later
            // call shows the panel and schedules HidePanel after 0.5 s.
            if (isInited)
            {
                panel.SetActive(true);
                panelAcitve = true;
                Invoke("HidePanel", 0.5f);
                Invoke("ChangeSettingsDelayed", 0.1f);
            }
            else
            {
                isInited = true;
            }
        }

        public void ShowGraphicsError()
        {
            ErrorGraphicsTest.SetActive(true);
            // Cancelling first restarts the timer, so a repeated error keeps the text up for a
            // full two seconds instead of an older timer hiding it early.
            CancelInvoke("DeactivateText");
            Invoke("DeactivateText",2.0f);
        }
    }
}
