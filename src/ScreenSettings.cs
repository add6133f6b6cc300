/*
 * Slide switch for GeneralDataController's Screen flag: Start shows the stored value, and
 * ChangeSettings flips it.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Controllers;

public class ScreenSettings : SlideSettings
{
    public override void Start()
    {
        SettingsChanged(GeneralDataController.Instance.Screen);
    }

    public override void ChangeSettings()
    {
        // Listening only during the assignment lets the ScreenChanged raised by this toggle move
        // the switch, and nothing after.
        GeneralDataController.Instance.ScreenChanged += this.SettingsChanged;
        GeneralDataController.Instance.Screen = !GeneralDataController.Instance.Screen;
        GeneralDataController.Instance.ScreenChanged -= this.SettingsChanged;
    }
}
