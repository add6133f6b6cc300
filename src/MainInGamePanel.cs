/*
 * Runs the in-game HUD. On Start it may launch the tutorial, briefly offers a head-start button
 * when the player owns head starts, and wires the settings panels to the general data controller.
 * Pausing freezes time and audio and shows a random hint. Resuming goes through a short countdown
 * driven by unscaled waits, after which DoUnpause restores time. Escape, Return and the app losing
 * or regaining focus all lead into the same guarded Pause and Unpause. ReturnToMainMenu restores
 * time and loads the menu scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class MainInGamePanel : InGamePanel {
	private bool headstartIsActive = false;
	public float DeactivateHeadStartAfter = 3f;
	public Button HeadStartButton;
	public Image HeadStartCountdownImage;
	public BonesDisplayer BonesDisplayerToInit;
	public GameObject pauseMenu;
	bool paused = false;
	private float TimeScaleBeforePause;
	
	private bool countDownActive = false;
	public Text CountDownText;
	private float countDown = 5;

	public Text HintText;
	private List<string> hints = new List<string> { 
		"Increase your mobile brightness to have a better game experience.",
		"Every special husky has a unique ability you can use during a game.",
		"Try to complete the goals to receive a special scarf.",
		"If you complete all goals, you reicieve a legendary scarf.",
		"You can change graphics settings in options.",
		"By playing this game you are supporting activites of NGO ADRA. Check \"About\".",
		"If you save a puppy, you receive 5 bones and your special ability launches faster.",
		"Log into Facebook in settings to cloud save or load your highest score"
	};

	public float countDownSpeeder = 3f;
	
	public SoundSettings soundSettings;
	public MusicSettings musicSettings;
	public VibrationsSettings vibrationsSettings;

	AsyncOperation asyncOperation;
	public GameObject LoadingScreen;

	public TutorialScript Tutorial;

	public override void Start()
	{
		if (!TutorialScript.IsSeen) {
			Tutorial.StartTutorial();
		}
		MainPanel = true;
		// Head starts are read from PlayerDataController's Additions under the key HEADSTART, and
		// a missing key or a count of zero hides the button.
		var additionHeacStart = PlayerDataController.Instance.Additions.ContainsKey ("HEADSTART") ? PlayerDataController.Instance.Additions["HEADSTART"] : null;
		if(additionHeacStart != null && additionHeacStart.Count > 0) {
			ActivateHeadStartButton (additionHeacStart.Count);
			// Invoke and CancelInvoke find the method by its name string, so renaming
			// DeacivateHeadStartButton silently breaks both.
			Invoke ("DeacivateHeadStartButton", DeactivateHeadStartAfter);
			// The fill tween ends 0.1 s early, 2.9 s out of the default 3, so the ring is empty
			// before the button hides.
			LeanTween.value (gameObject, (float a)=>{HeadStartCountdownImage.fillAmount = a;}, 1, 0, DeactivateHeadStartAfter-0.1f);
		}
		else {
			DeacivateHeadStartButton();
		}

		soundSettings.SettingsChangedEvent += GeneralDataController.Instance.ApplyChange_Sounds;
		musicSettings.SettingsChangedEvent += GeneralDataController.Instance.ApplyChange_Music;
		vibrationsSettings.SettingsChangedEvent += GeneralDataController.Instance.ApplyChange_Vibrations;
		BonesDisplayerToInit.Awake ();
		base.Start ();
	}

	public override void Update()
	{
		if (Tutorial.IsTutorialActive) {
			return;
		}
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return)){
			SwitchPause();
		}
	}

	private void RepeatMe()
	{
		if (countDownActive) {
			// Ticks come every 0.1 real seconds from CountDownRoutine. Starting at 5, the text
			// shows 5, 4, 3, 2 and 1, and the sixth tick drops below zero and resumes play, about
			// 0.6 s in all.
			countDown--;
			if (countDown < 0) {
				countDownActive = false;
				CountDownText.gameObject.SetActive (false);
				DoUnpause ();
				CountDownText.text = "5";
			} else {
				CountDownText.text = ((int)(countDown + 1)).ToString ();
			}
		}
	}

	public void ActivateHeadStart() {
		// Cancels the scheduled hide before hiding the button now, then spends one head start in
		// saved data and starts it on the player.
		CancelInvoke ("DeacivateHeadStartButton");
		DeacivateHeadStartButton ();
		PlayerDataController.Instance.UseHeadStart ();
		PlayerController.Player.UseHeadStart ();
	}

	public override void Activate(){
		base.Activate ();
		Camera.main.GetComponent<BlurOptimized> ().enabled = false;

	}

	public void ActivateHeadStartButton(int count) 
	{
		HeadStartButton.gameObject.SetActive (true);
		HeadStartButton.transform.GetComponentInChildren<Text> ().text = count.ToString();
		headstartIsActive = true;
	}

	private void DeacivateHeadStartButton() 
	{
		HeadStartButton.gameObject.SetActive (false);
		headstartIsActive = false;
	}

	public void Pause() {
		if(paused){
			return;
		}
		PlayerScore.ThisPlayerScore.RunAudioManager.MuteAll ();
		pauseMenu.SetActive (true);
		Ghost.Pause ();
		paused = true;
		// The current scale is saved so DoUnpause can restore it, and a slowed game resumes at the
		// same speed.
		TimeScaleBeforePause = Time.timeScale;
		Time.timeScale = 0;
		ViewNewHint ();
	}

	void ViewNewHint()
	{
		// Random.Range with ints excludes the maximum, so any index from 0 to Count-1 can come up.
		HintText.text = hints[Random.Range(0, hints.Count)].ToUpper();
	}

	/// <summary>
	/// This and OnApplicationFocus can both fire for one switch. The guards in Pause and Unpause
	/// absorb the duplicate.
	/// </summary>
	void OnApplicationPause(bool p)
	{
		if (Tutorial.IsTutorialActive) {
			return;
		}
		if (p) {
			Pause ();
		} else {
			Unpause ();
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{
		if (Tutorial.IsTutorialActive) {
			return;
		}
		if (!hasFocus) {
			Pause ();
		} else {
			Unpause ();
		}
	}
	/// <summary>
	/// Only starts the countdown, once and only from a pause; time and audio resume in DoUnpause
	/// when it ends.
	/// </summary>
	public void Unpause(){
		if (!paused || countDownActive) {
			return;
		}
		StartCountDown ();
		pauseMenu.SetActive (false);
		SceneSingleton<MusicPlayer>.Instance.PlayButtonClick ();
	}

	public void DoUnpause(){
		if(!paused){
			return;
		}
		Ghost.UnPause ();
		PlayerScore.ThisPlayerScore.RunAudioManager.PlayAll();
		paused = false;
		// A saved scale below 0.3, such as 0.2, resumes at normal speed 1 instead.
		if (TimeScaleBeforePause < 0.3f) {
			TimeScaleBeforePause = 1f;
		}
		Time.timeScale = TimeScaleBeforePause;
	}

	void StartCountDown(){
		CountDownText.gameObject.SetActive (true);
		// The coroutine has to use WaitForSecondsRealtime, because timeScale stays 0 until the
		// countdown ends.
		countDownActive = true;
		countDown = 5;
		StartCoroutine (CountDownRoutine());
	}

	private IEnumerator CountDownRoutine() {
		while (countDownActive) {
			yield return new WaitForSecondsRealtime (0.1f);
			RepeatMe ();
		}
	}

	public void SwitchPause(){
		print ("PAUSE!");
		if (!paused) {
			// The click plays here only when pausing, since Unpause plays its own.
			SceneSingleton<MusicPlayer>.Instance.PlayButtonClick ();
			Pause();
		} else {
			Unpause();
		}
	}

	public void ReturnToMainMenu()
	{
		// Time scale is reset first because the menu can be left while paused at 0.
		Time.timeScale = 1;
		LoadingScreen.gameObject.SetActive (true);
		SceneSingleton<MusicPlayer>.Instance.PlayButtonClick ();
		StartCoroutine(LoadGameAsync ());

	}

	IEnumerator LoadGameAsync() {
		asyncOperation = SceneManager.LoadSceneAsync ("Menu");
		
		// Polls once per frame until the scene load completes.
		while (!asyncOperation.isDone) {
			print (asyncOperation.progress);
			yield return new WaitForEndOfFrame ();
		}

		yield return null;
	}
}
