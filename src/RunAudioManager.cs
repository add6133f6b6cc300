using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;

/// <summary>
/// The run's sounds: the trail's ambience and the puddle sound, and every other source of the run,
/// which pause mutes and resume brings back.
/// </summary>
public class RunAudioManager : MonoBehaviour
{
    public AudioSource NormalSource;
    public AudioSource SpecialSource;
    public float BackgroundVolume = 0.2f;

    private AudioSource[] _sources = new AudioSource[0];

    /// <summary>
    /// Sources come and go with the trail pieces, so they are gathered again for each new piece.
    /// The music and its sound effects are left to MusicPlayer, the buttons' clicks, kept across
    /// scenes, to ButtonClickPlayer.
    /// </summary>
    public void ReloadSources()
    {
        _sources = FindObjectsOfType<AudioSource>()
            .Where(s => s.GetComponentInParent<MusicPlayer>() == null && s.GetComponent<ButtonClickPlayer>() == null).ToArray();
    }

    public void MuteAll()
    {
        foreach (AudioSource source in _sources.Where(s => s != null))
            source.mute = true;
    }

    public void PlayAll()
    {
        foreach (AudioSource source in _sources.Where(s => s != null))
            source.mute = !GeneralDataController.Instance.Sounds;
    }

    /// <summary>
    /// Brings the puddle sound up over the ambience.
    /// </summary>
    public void HighlightSpecial()
    {
        SpecialSource.volume = 1f;
        NormalSource.volume = BackgroundVolume;
    }

    public void HighlightNormal()
    {
        SpecialSource.volume = 0f;
        NormalSource.volume = 1f;
    }
}
