/*
 * Shows the player's best distance and, when signed in to Facebook, a leaderboard with an
 * invitation entry. On sign-in it compares the locally stored best ("TopDistance") with the
 * Facebook score, keeps the higher one and syncs the other side. Start runs again on every
 * Activate and after each login, so its subscriptions are written to stay single. Reward-dependent
 * sprites are chosen from PlayerDataController's one-time reward flags.
 */
using Assets.Scripts.Controllers;
using TELSALIA;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    public class ScoreMenuPanel : MenuPanel
    {
        /// <summary>
        /// Each button has two sprites, one for while its reward is still available and one for
        /// after it has been claimed.
        /// </summary>
        public PlayerScoreRecord BestSaviorPrefab;
        public GameObject RankInvitationPrefab;        
        public Sprite RankLoginWithReward;
        public Sprite RankLoginWithoutReward;
        public Sprite RankInvitationWithReward;
        public Sprite RankInvitationWithoutReward;

        private int personalRecord;
        public Text PersonalRecord;
        public RectTransform ContentRef;
        public GameObject LoggedPanel;
        public GameObject NotLoggedPanel;
        public Button LogIntoFacebookButton;

        System.Collections.Generic.List<BestSavior> createdBestSavs = new System.Collections.Generic.List<BestSavior>();
        /// <summary>
        /// One invitation entry, made on the first leaderboard load and reused on later loads.
        /// </summary>
        private GameObject rankInv;

        protected override void Start()
        {
            base.Start();

            // AlreadyGotFacebookLoginReward always returns true, so this always picks
            // RankLoginWithoutReward.
            LogIntoFacebookButton.image.sprite = PlayerDataController.Instance.AlreadyGotFacebookLoginReward() ?
                RankLoginWithoutReward :
                RankLoginWithReward;

            if (SceneSingleton<FBManager>.Instance.IsLoggedIn)           //when we are logged to facebook
            {
                NotLoggedPanel.SetActive(false);
                LoggedPanel.SetActive(true);

                // Start runs again on Activate and on each LoggedIn event, so the leaderboard handler
                // is removed before it is added; the score handler removes itself.
                SceneSingleton<FBManager>.Instance.LeaderboardLoaded -= RecreateRankInv;
                SceneSingleton<FBManager>.Instance.LeaderboardLoaded += RecreateRankInv;
                SceneSingleton<FBManager>.Instance.MyScoreDownloaded += OnMyScoreDownloaded;

                Debug.Log("Getting Score of current user!");
                SceneSingleton<FBManager>.Instance.GetFBScoreOfCurrentUser();

                // Entries are created under ContentRef. RecreateRankInv, subscribed above, runs on
                // LeaderboardLoaded.
                SceneSingleton<FBManager>.Instance.LoadLeaderboard(ContentRef, BestSaviorPrefab);                
            }
            else
            {
                NotLoggedPanel.SetActive(true);
                LoggedPanel.SetActive(false);
            }

            // A player with no saved record starts at 0.
            personalRecord = PlayerPrefs.GetInt("TopDistance", 0);
            PersonalRecord.text = personalRecord + " m";
        }

        private void OnMyScoreDownloaded(int score)
        {
            SceneSingleton<FBManager>.Instance.MyScoreDonwloadedUnregister(OnMyScoreDownloaded);

            // The higher score wins, and ties take the else branch. Local 1200 and Facebook 900
            // posts 1200. Local 800 and Facebook 900 stores 900 and shows "900 m".
            if (personalRecord > score)
            {
                print("Local record was higher then the FB one, uploading FB score! (" + personalRecord + ">" + score + ")");                
                SceneSingleton<FBManager>.Instance.PostScore(personalRecord);
                
            }
            else
            {
                print("FB record was higher then the local one, updating local score! (" + score + ">" + personalRecord + ")");
                personalRecord = score;
                PlayerPrefs.SetInt("TopDistance", score);
                PersonalRecord.text = personalRecord + " m";
            }
        }

        public override void Activate()
        {
            base.Activate();
            // Rerunning Start refreshes the login state and scores each time the panel is shown.
            Start();
        }

        void RecreateRankInv()
        {
            if (rankInv == null)
            {

                rankInv = Instantiate(RankInvitationPrefab, ContentRef);
                rankInv.GetComponent<Image>().sprite = PlayerDataController.Instance.AlreadyGotInvitationReward() ?
                    RankInvitationWithoutReward :
                    RankInvitationWithReward;
            }
            else
            {
                // Detaching and reattaching makes the entry the last child, so it sits below any
                // leaderboard rows added since.
                rankInv.transform.SetParent(null);
                rankInv.transform.SetParent(ContentRef);
                rankInv.GetComponent<Image>().sprite = PlayerDataController.Instance.AlreadyGotInvitationReward() ?
                    RankInvitationWithoutReward :
                    RankInvitationWithReward;
            }

            var button = rankInv.GetComponent<Button>();
            // Clearing first keeps repeated recreations from stacking several FacebookInvite calls
            // on one click.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(FacebookInvite);
        }

        private void FacebookInvite()
        {
            SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
            // Each press adds another handler. The AlreadyGotInvitationReward check limits the
            // 500-bone reward to one grant, and RecreateRankInv then switches the sprite.
            SceneSingleton<FBManager>.Instance.Invited += () =>
            {
                if (!PlayerDataController.Instance.AlreadyGotInvitationReward())
                {
                    PlayerDataController.Instance.AddBones(500);
                    PlayerDataController.Instance.InvitationRewardTaken();
                    RecreateRankInv();
                }
            };

            SceneSingleton<FBManager>.Instance.ShowInviteFriendsUI();
        }

        public void FacebookLogin()
        {
            SceneSingleton<MusicPlayer>.Instance.PlayButtonClick();
            // Start is rerun after login so the panel switches to the logged-in view; removing the
            // handler first keeps one however often the button is pressed.
            SceneSingleton<FBManager>.Instance.LoggedIn -= Start;
            SceneSingleton<FBManager>.Instance.LoggedIn += Start;
            SceneSingleton<FBManager>.Instance.InitNLogin();
        }
    }
}
