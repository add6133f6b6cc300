using UnityEngine;
using UnityEngine.UI;
using TELSALIA;

public class FacebookSettings : SlideSettings
{
    /// <summary>
    /// Re-reads the login state on every enable, because it can change while the panel is hidden.
    /// </summary>
    private void OnEnable()
    {
        this.InitSocialValue(SceneSingleton<FBManager>.Instance.IsLoggedIn);
    }

    public override void Start()
    {
        if (!SceneSingleton<FBManager>.Instance.IsLoggedIn)
        {
            InitSocialValue(false);
        }
        this.InitSocialValue(SceneSingleton<FBManager>.Instance.IsLoggedIn);
    }

    public void InitSocialValue(bool settings)
    {
        print("INIT SOCIAL VALUE: "+settings);
        CurrentStatus = settings;
        SettingsChanged(settings);
    }

    public override void ChangeSettings()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();

        // Subscribes before starting login so that completion updates the switch. The handler
        // removes itself after firing once, and a logout leaves it waiting, so it is removed
        // before it is added.
        SceneSingleton<FBManager>.Instance.LoggedIn -= OnLoginProcessEnded;
        SceneSingleton<FBManager>.Instance.LoggedIn += OnLoginProcessEnded;

        if (SceneSingleton<FBManager>.Instance.IsLoggedIn)
        {
            print("ODHLAŠUJU SE Z FB");
            SceneSingleton<FBManager>.Instance.LogoutFB();
            // Logging out updates the switch immediately, without waiting for a callback.
            InitSocialValue(false);
        }
        else
        {
            print("POKUS O PŘIHLÁŠENÍ NA FB!");
            SceneSingleton<FBManager>.Instance.InitNLogin();
        }
    }

    /// <summary>
    /// One-shot handler: it unsubscribes first, then shows the state FBManager reports.
    /// </summary>
    public void OnLoginProcessEnded()
    {
        SceneSingleton<FBManager>.Instance.LoggedIn -= OnLoginProcessEnded;
        InitSocialValue(SceneSingleton<FBManager>.Instance.IsLoggedIn);
    }
}
