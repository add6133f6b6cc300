/*
 * Plays background music and sound effects. Music mute follows the Music setting, which is re-read
 * and re-subscribed on every scene load and unsubscribed on every unload. Sound effects play only
 * while the Sounds setting is on.
 */
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicPlayer : GameSingleton<MusicPlayer>
{
    private AudioSource _audioSource;
    public AudioSource SfxPlayer;
    public AudioClip buttonClick;
    public AudioClip _introClip;
    public AudioClip _secondClip;

    public override void Awake()
    {
        base.Awake();
        // Without an AudioSource, one is added, along with a child object that carries a second
        // AudioSource.
        if (GetComponent<AudioSource>() == null)
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
            var sfxgo = new GameObject("SfxPlayer", typeof(AudioSource));
            sfxgo.transform.SetParent(transform);
        }
    }

    void Start()
    {
        SceneManager.sceneLoaded+= OnLevelWasLoadedMy;
        SceneManager.sceneUnloaded += OnLevelWasUnloaded;
        _audioSource = GetComponent<AudioSource>();
        InitMusic();
    }

    private void OnLevelWasUnloaded(Scene scene)
    {
        GeneralDataController.Instance.MusicChanged -= OnMusicChanged;
    }

    private void OnLevelWasLoadedMy(Scene scene,LoadSceneMode loadSceneMode)
    {
        InitMusic();
    }

    void Update()
    {
        if (!_audioSource.isPlaying)
        {
            // Once the intro clip ends, the second clip takes over and loops, so this branch runs
            // only once per intro.
            if (_audioSource.clip == _introClip)
            {
                _audioSource.clip = _secondClip;
                _audioSource.loop = true;
                _audioSource.Play();
            }
        }
    }

    private void InitMusic()
    {
        _audioSource.mute = GeneralDataController.Instance.Music ? false : true;
        GeneralDataController.Instance.MusicChanged += OnMusicChanged;
    }

    private void OnMusicChanged(bool b)
    {
        if (b)
            _audioSource.mute = false;
        else
        {
            _audioSource.mute = true;
        }
    }

    public void PlaySfx(AudioClip clip)
    {
        // Skips silently when no SfxPlayer is assigned or sounds are off.
        if (SfxPlayer != null)
            if (GeneralDataController.Instance.Sounds)
            {
                SfxPlayer.PlayOneShot(clip);
            }
    }

    public void PlayButtonClick()
    {
        if (GeneralDataController.Instance.Sounds)
            SfxPlayer.PlayOneShot(buttonClick);
    }
}
