/*
 * Slide switch labeled for Google Play sign-in. In this class LoggedIn is constant false, so
 * ChangeSettings goes through LogoutFromSocial, which raises LoginProcessEnded(false). The
 * one-shot OnLoginProcessEnded then turns the switch off and unsubscribes. Subclasses can override
 * the login and logout methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Scripts.Controllers;

public class SocialSettings : SlideSettings
{
    public Text Label;
    public event Action<bool> LoginProcessEnded;
   

    protected virtual void LogoutFromSocial()
    {
        print("LOGOUT FROM SOCIAL");
        if (LoginProcessEnded != null)
            LoginProcessEnded(false);
    }

    protected virtual void LogIntoSocial()
    {
        if (LoginProcessEnded != null)
            LoginProcessEnded(true);

        print("LOGIN ON SOCIAL");
    }

    public bool LoggedIn => false;

    public override void Start()
    {
        Label.text = "GOOGLE PLAY";
        SetSettings(GeneralDataController.Instance.Social);
    }

    public override void ChangeSettings()
    {
        LoginProcessEnded += OnLoginProcessEnded;
        if (LoggedIn)
        {
            LogIntoSocial();
        }
        else
        {
            LogoutFromSocial();
        }
    }

    private void OnLoginProcessEnded(bool logged)
    {
        LoginProcessEnded -= OnLoginProcessEnded;
        base.SettingsChanged(logged);
    }

    /// <summary>
    /// Runs the login or logout matching the given value, then sets the switch to that value. Start
    /// passes the stored GeneralDataController.Social.
    /// </summary>
    public virtual void SetSettings(bool settings)
    {
        if (settings)
        {
            LogIntoSocial();
        }
        else
        {
            LogoutFromSocial();
        }

        base.SettingsChanged(settings);
    }
}
