using UnityEngine;

/// <summary>
/// Plays a sound effect through MusicPlayer, so the Sounds setting applies.
/// </summary>
public class SoundInvoker : MonoBehaviour
{
    public AudioClip Clip;

    public void PlaySound()
    {
        PlaySound(Clip);
    }

    public void PlaySound(AudioClip clip)
    {
        SceneSingleton<MusicPlayer>.Instance.PlaySfx(clip);
    }
}
