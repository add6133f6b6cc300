/*
 * Vibration on/off switch that toggles GeneralDataController.Vibrations and triggers a short
 * vibration when turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Controllers;

public class VibrationsSettings : IconicSettings
{
    public override void Start()
    {
        SettingsChanged(GeneralDataController.Instance.Vibrations);
        // Assigned after the first SettingsChanged so showing the initial state causes no
        // vibration.
        DoAction = Vibrate;
    }

    public override void ChangeSettings()
    {
        GeneralDataController.Instance.VibrationsChanged += this.SettingsChanged;
        GeneralDataController.Instance.Vibrations = !GeneralDataController.Instance.Vibrations;
        GeneralDataController.Instance.VibrationsChanged -= this.SettingsChanged;
    }

    private void Vibrate()
    {
        Vibration.Vibrate(100L);
    }
}
