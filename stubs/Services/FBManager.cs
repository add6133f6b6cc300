// Stand-in for the Facebook service: one per scene, so a scene's handlers go with it; a stand-in user
// signs in at once, and the login and the scores are kept in memory for the whole game, as the SDK keeps
// them; the invite dialog is sent as soon as it is shown. No network.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TELSALIA
{
    public class FBManager : SceneSingleton<FBManager>
    {
        public static string FBID;

        static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
        static bool loggedIn;

        public bool IsLoggedIn { get { return loggedIn; } }

        public event Action LoggedIn;
        public event Action<bool> ScorePosted;
        public event Action<int> MyScoreDownloaded;
        public event Action LeaderboardLoaded;
        public event Action Invited;

        public void InitNLogin()
        {
            loggedIn = true;
            FBID = "stand-in-user";
            Debug.Log("Facebook: logged in as " + FBID);
            if (LoggedIn != null) LoggedIn();
        }

        public void LogoutFB()
        {
            loggedIn = false;
            Debug.Log("Facebook: logged out");
        }

        public void PostScore(int score)
        {
            scores[FBID] = score;
            if (ScorePosted != null) ScorePosted(true);
        }

        public void UnregisterEvent(Action<bool> handler)
        {
            ScorePosted -= handler;
        }

        /// <summary>The reply comes on the next frame, as a network reply would.</summary>
        public void GetFBScoreOfCurrentUser()
        {
            Invoke("SendMyScore", 0);
        }

        private void SendMyScore()
        {
            int score;
            scores.TryGetValue(FBID ?? "", out score);
            if (MyScoreDownloaded != null) MyScoreDownloaded(score);
        }

        public void MyScoreDonwloadedUnregister(Action<int> handler)
        {
            MyScoreDownloaded -= handler;
        }

        /// <summary>One row per player with a score, ranked by score, under parent.</summary>
        public void LoadLeaderboard(RectTransform parent, PlayerScoreRecord prefab)
        {
            foreach (Transform row in parent)
                if (row.GetComponent<PlayerScoreRecord>() != null) Destroy(row.gameObject);
            int rank = 0;
            foreach (var pair in scores.OrderByDescending(p => p.Value))
            {
                PlayerScoreRecord record = Instantiate(prefab, parent);
                record.SetId(pair.Key);
                record.SetName(pair.Key == FBID ? "You" : pair.Key);
                record.SetScore(pair.Value);
                record.SetPoradi(++rank);
                record.GetComponent<BestSavior>().SetSavior(record);
            }
            if (LeaderboardLoaded != null) LeaderboardLoaded();
        }

        public void ShowInviteFriendsUI()
        {
            Debug.Log("Facebook: invitation sent");
            if (Invited != null) Invited();
        }

        /// <summary>Stand-in: forgets the login and the scores kept for this process.</summary>
        public static void ForgetSession()
        {
            loggedIn = false;
            FBID = null;
            scores.Clear();
        }
    }
}
