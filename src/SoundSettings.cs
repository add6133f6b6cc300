/*
 * Sound-effects on/off switch that toggles GeneralDataController.Sounds and plays audioClipToPlay
 * when sound is turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Controllers;

public class SoundSettings : IconicSettings
{
    public AudioClip audioClipToPlay;

    public override void Start()
    {
        SettingsChanged(GeneralDataController.Instance.Sounds);
        // DoAction is assigned after the first SettingsChanged, so showing the stored state at
        // Start plays nothing, while later turn-ons play the clip.
        DoAction = PlaySound;
    }

    private void PlaySound()
    {
        SceneSingleton<MusicPlayer>.Instance.PlaySfx(this.audioClipToPlay);
    }

    public override void ChangeSettings()
    {
        GeneralDataController.Instance.SoundChanged += this.SettingsChanged;
        GeneralDataController.Instance.Sounds = !GeneralDataController.Instance.Sounds;
        GeneralDataController.Instance.SoundChanged -= this.SettingsChanged;
    }
}
