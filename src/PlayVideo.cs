using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen: starts an async load of the "Menu" scene and shows a random hint meanwhile.
/// </summary>
public class PlayVideo : MonoBehaviour
{
    public RawImage image;
    public VideoClip videoToPlay;

    private VideoPlayer videoPlayer;
    private VideoSource videoSource;

    private AudioSource audioSource;

    AsyncOperation Async;

    private bool PlayingVideo = true;

    public Text HintText;
    private List<string> hints = new List<string>
    {
        "Increase your mobile brightness to have a better game experience.",
        "Every special husky has a unique ability you can use during a game.",
        "Try to complete the goals to receive a special scarf.",
        "If you complete all goals, you reicieve a legendary scarf.",
        "You can change graphics settings in options.",
        "By playing this game you are supporting activites of NGO ADRA. Check \"About\".",
        "If you save a puppy, you receive 5 bones and your special ability launches faster.",
        "Log into Facebook in settings to cloud save or load your highest score"
    };

    // Use this for initialization
    void Start()
    {
        StartCoroutine(loadMenu());
        SetHint();
    }

    private void SetHint()
    {
       // The integer Random.Range excludes its maximum, so the index is 0 to Count-1.
       HintText.text = hints[Random.Range(0, hints.Count)].ToUpper();
    }

    private IEnumerator loadMenu()
    {
        Async = SceneManager.LoadSceneAsync("Menu");
        // The scene activates as soon as loading finishes, with no extra gate.
        Async.allowSceneActivation = true;

        // Logs progress once per frame until the load completes.
        while (!Async.isDone)
        {
            print(Async.progress);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    void OnSceneLoaded(Scene arg0, LoadSceneMode loadSceneMode)
    {
        print("SCREEN LOADED!");
    }


    /// <summary>
    /// Builds a VideoPlayer and AudioSource at runtime and streams the clip's first audio track
    /// through that source.
    /// </summary>
    private IEnumerator playVideo()
    {
        //Add VideoPlayer to the GameObject
        videoPlayer = gameObject.AddComponent<VideoPlayer>();

        //Add AudioSource
        audioSource = gameObject.AddComponent<AudioSource>();

        //Disable Play on Awake for both Video and Audio
        videoPlayer.playOnAwake = false;
        audioSource.playOnAwake = false;
        audioSource.Pause();

        //We want to play from video clip not from url
        videoPlayer.source = VideoSource.VideoClip;

        //Set Audio Output to AudioSource
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;

        //Assign the Audio from Video to AudioSource to be played
        videoPlayer.EnableAudioTrack(0, true);
        // Audio routing must be set before Prepare for the track to be played through the source.
        videoPlayer.SetTargetAudioSource(0, audioSource);

        //Set video To Play then prepare Audio to prevent Buffering
        videoPlayer.clip = videoToPlay;
        videoPlayer.Prepare();

        // Waits frame by frame, because videoPlayer.texture is only usable once preparation is
        // done.
        while (!videoPlayer.isPrepared)
        {
            print("Preparing video");
            yield return null;
        }
        Debug.Log("Done Preparing Video");
        image.texture = videoPlayer.texture;

        //Play Video
        videoPlayer.Play();

        //Play Sound
        audioSource.Play();

        Debug.Log("Playing Video");

        videoPlayer.isLooping = false;
    }

    void AllowSceneActivation()
    {
        Async.allowSceneActivation = true;
    }
}
