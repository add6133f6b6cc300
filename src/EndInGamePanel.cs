/*
 * End-of-run panel. Activate reads the stored best distance, credits this run's bones (doubled
 * when UseDoubleBones returns true) and records a new best. It also sets up the ad and share
 * widgets, and takes a screenshot through VSSHARE when GeneralDataController.Screen is set. Share,
 * ad and invite rewards come back through event callbacks. When the user is logged in through
 * FBManager, TakeCareOfSaviors loads a leaderboard, reconciles the local and remote best, and
 * uploads the score once. Menu, restart and Escape leave the panel.
 */
using Assets.Scripts.Controllers;
using TELSALIA;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class EndInGamePanel : InGamePanel {

    public InGamePanelManager igpm;

	public Sprite RankLoginWithReward, RankLoginWithoutReward, ShareWithReward, ShareWithoutReward;

    public Button LogIntoFacebookButton;

    public Text bonesText;
    private int oldBones;
    private int newBones;

    public Text TopDistanceText;
	public Text distanceText;
	public PlayerScoreRecord BestSaviorPrefab;
	public GameObject RankInvitationPrefab;
	public RectTransform bestSaviorsParent;
	public Button doubleBones;

	public GameObject LoggedInSaviors;
	public GameObject NotLoggedInSaviors;

    private Image WatchAdImage;
    public Button WatchAdToDoubleBones;
    public Sprite WatchAdToDoubleBonesUnlocked, WatchAdToDoubleBonesLocked;

    private PlayerScore score;
	private Image savInvitation;
	private int distance;
	private int topDistance;
	public GameObject LoadingScreen;

	private AsyncOperation asyncOperation;


    public Image ShareRewardTextMobile, ShareRewardTextTablet;
    public Button ShareButton;

    protected Image ShareRewardText { get { return IsTablet ? ShareRewardTextTablet : ShareRewardTextMobile; } }
    /// <summary>
    /// Any reachability other than NotReachable counts as able to show ads.
    /// </summary>
    private bool AbleToSeeMoreAds { get { return Application.internetReachability != NetworkReachability.NotReachable;}}
    /// <summary>
    /// Example: 1920 by 1080 portrait gives 1.78, so not a tablet; 2048 by 1536 gives 1.33, so a
    /// tablet.
    /// </summary>
    private bool IsTablet { get { return (float)Screen.height / Screen.width < 1.5f; } }

    private bool scorePosted = false;

    public FlashLight flashLight;

    public Text screenText;
    public GhostsCone ghostsCone;

    private bool triedToShare = false;

    private bool hasScreenshot = false; 

    private void OnScreenshotTaken(Texture2D tex)
    {
        // The flag makes later TakeScreenShot calls return early, so the screenshot is taken only
        // once per panel instance.
        hasScreenshot = true;
        AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
        AppAdvisory.SharingSystem.VSSHARE.OnShared += VsshareOnShared;
        if (IsTablet)
            AppAdvisory.SharingSystem.VSSHARE.DOHideIcon();
    }

    private void VsshareOnShared()
    {
        // OnApplicationPause reads this flag when the app resumes after sharing.
        triedToShare = true;
    }

    public override void Activate()
    {
        base.Activate();
		// Must run before SetValues, because CheckNewTopDistance compares the run against this
		// value.
		topDistance = PlayerPrefs.GetInt("TopDistance", 0);
        SetValues();
        TopDistanceText.text = topDistance + " m";
        // Depends on score, which SetValues has just assigned.
        TakeCareOfWatchAdButton();
        TakeCareOfShareText();
        if (GeneralDataController.Instance.Screen)
            TakeScreenShot();
    }

    private void TakeCareOfShareText()
    {
        if(GeneralDataController.Instance.Screen)
        {
            // Exactly one of the two share texts is shown, matching IsTablet.
            ShareRewardTextMobile.gameObject.SetActive(!IsTablet);
            ShareRewardTextTablet.gameObject.SetActive(IsTablet);
            if (PlayerDataController.Instance.AlreadyGotShareReward())
                ShareRewardText.sprite = ShareWithoutReward;
            else
                ShareRewardText.sprite = ShareWithReward;
        }
        else
        {
            ShareRewardTextMobile.gameObject.SetActive(false);
            ShareRewardTextTablet.gameObject.SetActive(false);
        }
    }

    private void TakeScreenShot()
    {
        if(hasScreenshot)
            return;
        flashLight.RenewLight();
        // The "xxx" placeholder becomes the run's distance; once replaced, later calls find
        // nothing to replace.
        screenText.text = screenText.text.Replace("xxx", distance.ToString());
        ghostsCone.MakeOffsetForScreen();
        AppAdvisory.SharingSystem.VSSHARE.DOTakeScreenShot();
        // Removing and then adding keeps a single OnScreenshotTaken handler.
        AppAdvisory.SharingSystem.VSSHARE.OnScreenshotTaken -= OnScreenshotTaken;
        AppAdvisory.SharingSystem.VSSHARE.OnScreenshotTaken += OnScreenshotTaken;
        AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
    }

    void OnApplicationPause(bool p)
    {
        // p false means the app is resuming; the reward applies only after a share was reported.
        if(!p && triedToShare)
        {
            if (!PlayerDataController.Instance.AlreadyGotShareReward())
            {
                // The share reward is 500 bones, granted once because of the AlreadyGotShareReward
                // check.
                PlayerDataController.Instance.AddBones(500);
                PlayerDataController.Instance.ShareRewardTaken();
                TakeCareOfShareText();
            }
        }
    }

    private void TakeCareOfWatchAdButton()
    {
        WatchAdImage = WatchAdToDoubleBones.image;

        // The button is disabled when the run earned no bones or the network is unreachable.
        if (score.Bones == 0 || !AbleToSeeMoreAds)
            WatchAdToDoubleBones.interactable = false;
    }

    void TakeCareOfSaviors()
	{
		LoggedInSaviors.SetActive (FBManager.Instance.IsLoggedIn);
		NotLoggedInSaviors.SetActive (!FBManager.Instance.IsLoggedIn);

		if (FBManager.Instance.IsLoggedIn) {
			// Each leaderboard load moves the invitation row to the end and uploads the score the
			// first time; scorePosted blocks later uploads.
			FBManager.Instance.LeaderboardLoaded += () => { 
				RecreateRankInv();
				if(!scorePosted)
					UploadScore ();
			};
			FBManager.Instance.LoadLeaderboard (bestSaviorsParent, BestSaviorPrefab);
			// If the local best is higher it is posted; otherwise the local best and PlayerPrefs
			// take the remote score. Example: local 800 and remote 650 posts 800; local 500 and
			// remote 650 shows 650 m.
			FBManager.Instance.MyScoreDownloaded += (int score) => { if(topDistance > score) 
				FBManager.Instance.PostScore(topDistance); else { topDistance = score; PlayerPrefs.SetInt ("TopDistance", score); TopDistanceText.text = topDistance+" m";}
			};
			FBManager.Instance.GetFBScoreOfCurrentUser ();
		}
	}

	private void RecreateRankInv()
	{
		if (savInvitation == null)
		{
			// The first call creates the invitation row under bestSaviorsParent.
			savInvitation = Instantiate(RankInvitationPrefab, bestSaviorsParent).GetComponent<Image>();
		}
		else
		{
			// Reattaching the row makes it the last child, after the leaderboard rows just loaded.
			savInvitation.transform.SetParent(null);
			savInvitation.transform.SetParent(bestSaviorsParent);
		}

		var button = savInvitation.GetComponent<Button>();
		// Clearing the listeners first leaves exactly one FacebookInvite handler on the button.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(FacebookInvite);
	}

	private IEnumerator LoadGameAsync()
	{
		// The loading screen stays up while isDone is polled at the end of each frame.
		asyncOperation = SceneManager.LoadSceneAsync("Menu");
		while (!asyncOperation.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}

	public void MenuClicked()
	{
		SceneSingleton<MusicPlayer>.Instance.PlayButtonClick ();
		// The static field outlives scene loads, so it is cleared before leaving.
		Ghost.firstBusted = null;
		// Time.timeScale carries across scene loads, so it is reset to 1 first.
		Time.timeScale = 1;
		LoadingScreen.gameObject.SetActive (true);
		AppAdvisory.SharingSystem.VSSHARE.self.gameObject.SetActive(false);
        Debug.Log(PlayerDataController.Instance.GetCurrentScarf().Name);
		StartCoroutine(LoadGameAsync ());
    }
    
	public void RestartClicked()
	{
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        Ghost.firstBusted = null;
		// SetRestart is called on the cone before the game scene reloads.
		GameObject.Find ("GhostsCone").GetComponent<GhostsCone> ().SetRestart();
        Time.timeScale = 1;
		SceneManager.LoadScene("game2");
	}

    public void AdDoubleBonesClicked()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
        SceneSingleton<AdManager>.Instance.AdFinished += AdCallback;
        SceneSingleton<AdManager>.Instance.ShowAd(string.Empty);
        // With the button disabled, the ad can be started only once from this panel.
        doubleBones.interactable = false;
    }


    private void AdCallback(bool ok)
    {
        // Adds newBones a second time, on top of what SetValues credited. Example: 120 earned
        // becomes 240; with the double item, 240 shown becomes 480.
        if (ok)
            PlayerDataController.Instance.AddBones(newBones);
    }


    private void SetValues()
    {
        oldBones = PlayerPrefs.GetInt("Bones");
        score = PlayerScore.ThisPlayerScore;
        distance = (int)score.Distance;
        newBones = score.Bones;
        // Example: 60 collected bones with the double item become 120, which is shown and
        // credited.
        if (PlayerDataController.Instance.UseDoubleBones())
            newBones *= 2;
        bonesText.text = newBones.ToString();
        PlayerDataController.Instance.AddBones(newBones);
        // The distance is cut down to whole metres for display.
        distanceText.text = (int)score.Distance + " m";
        CheckNewTopDistance(score);
    }

    private void CheckNewTopDistance(PlayerScore score)
    {
        // The float distance is compared against the stored int. A run of 812.4 beats a stored 812
        // and writes 812 again.
        if (score.Distance > topDistance)
        {
			TopDistanceText.text = distance + " m";
            PlayerPrefs.SetInt("TopDistance", distance);
            topDistance = distance;
			// The new best goes to ScoreManager only when FBManager reports a login.
			if (FBManager.Instance.IsLoggedIn)
            	ScoreManager.Instance.PostScore(distance);
        }
    }

    public void LoginToFacebookClicked()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
		// Removed before it is added, so pressing login again keeps one handler.
		FBManager.Instance.LoggedIn -= TakeCareOfSaviors;
		FBManager.Instance.LoggedIn += TakeCareOfSaviors;
        FBManager.Instance.InitNLogin();
    }

    private void FacebookInvite()
    {
        SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
		// The invite reward is 500 bones, granted once per player, after which the invitation row
		// is rebuilt.
		FBManager.Instance.Invited += () => { if(!PlayerDataController.Instance.AlreadyGotInvitationReward()) { PlayerDataController.Instance.AddBones(500); PlayerDataController.Instance.InvitationRewardTaken(); RecreateRankInv(); } };
		FBManager.Instance.ShowInviteFriendsUI();
    }
		
	private void UploadScore()
	{
		// OnScorePosted unregisters itself after the first result arrives.
		FBManager.Instance.ScorePosted += OnScorePosted;
		FBManager.Instance.PostScore(topDistance);
        // The flag is set before the result comes back, so later leaderboard loads do not upload
        // again.
        scorePosted = true;
	}


	private void OnScorePosted(bool success)
	{
		FBManager.Instance.UnregisterEvent(OnScorePosted);
		if (success)
		{
			print(name+": Score really posted!");
		}
		else {
			print ("It was not possible to publish score!"); 
		}
	}

    public override void Update()
    {
        base.Update();
        // Escape closes the share window first, then the about panel, then the bones panel;
        // otherwise it goes to the menu.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (AppAdvisory.SharingSystem.VSSHARE.self.state == ButtonShareState.isShareWindows)
            {
                AppAdvisory.SharingSystem.VSSHARE.DOCloseShareWindow();
            }
            else if (InGamePanelManager.aboutIsUp)
            {
                igpm.SwitchFromAbout();
            }
            else if (InGamePanelManager.bonesIsUp)
            {
                igpm.SwitchBackToDeathScreen();
            }
            else
                MenuClicked();
        }
    }

    void OnDisable()
    {
        oldBones = 0;
    }
}
