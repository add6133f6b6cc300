/*
 * Music on/off switch: Start shows the stored value, and ChangeSettings flips
 * GeneralDataController.Music.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Controllers;

public class MusicSettings : IconicSettings
{
    public override void Start()
    {
        SettingsChanged(GeneralDataController.Instance.Music);
    }

    public override void ChangeSettings()
    {
        // Subscribed only around the setter, so the switch follows the MusicChanged raised by this
        // toggle and nothing later.
        GeneralDataController.Instance.MusicChanged += this.SettingsChanged;
        GeneralDataController.Instance.Music = !GeneralDataController.Instance.Music;
        GeneralDataController.Instance.MusicChanged -= this.SettingsChanged;
    }
}
