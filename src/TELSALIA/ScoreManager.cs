/*
 * Keeps the player's best distance in step between PlayerPrefs and a Firebase Realtime Database
 * node at scores/<FBID>. DownloadScore reads the server value and PostScore writes one. Both
 * continuations run on the synchronization context that was current at the call, and they hand the
 * server and local values to HandleScores. HandleScores copies the higher value to whichever side
 * is lower and raises ScoreUpdated with the maximum. Start must run before either public method,
 * because it sets the database reference.
 */
namespace TELSALIA
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Firebase.Database;
    using UnityEngine;
    
    public class ScoreManager : GameSingleton<ScoreManager>
    {
        /// <summary>
        /// Best distance stored under the PlayerPrefs key "TopDistance"; 0 when nothing has been
        /// saved.
        /// </summary>
        int LocalScore
        {
            get
            {
                return PlayerPrefs.GetInt("TopDistance", 0);
            }
        }
        /// <summary>
        /// Raised from HandleScores with the higher of the server and local values.
        /// </summary>
        public event System.Action<int> ScoreUpdated;

        DatabaseReference reference;

        private void Start()
        {
            reference = FirebaseDatabase.DefaultInstance.RootReference;
        }

        public void PostScore(int score)
        {
            reference.Child("scores").Child(FBManager.FBID).SetValueAsync(score).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Debug.Log("Cannot upload data! " + task.Exception);
                }
                else if (task.IsCompleted)
                {
                    Debug.Log("Skóre " + score + " bylo uloženo na serveru");
                    // The posted value is compared again, so posting 50 while local is 80 posts
                    // 80, and that post's completion then finds 80 equal to 80 and stops.
                    HandleScores(score, LocalScore);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void RaiseScoreUpdated(int score)
        {
            ScoreUpdated?.Invoke(score);
        }

        public void DownloadScore()
        {
            reference.Child("scores").Child(FBManager.FBID).GetValueAsync().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Debug.Log("Nelze stáhnout skóre");
                }
                else if (task.IsCompleted)
                {
                    Debug.Log("Nějaké skóre staženo!");
                    var result = task.Result;

                    if (!result.Exists)
                    {
                        // A missing node is treated as -1, so any local score of zero or more is
                        // uploaded.
                        HandleScores(-1, LocalScore);
                        return;
                    }

                    var resultstr = result.GetValue(false).ToString();

                    var successparse = int.TryParse(resultstr, out int parsedscore);
                    if (successparse)
                    {
                        HandleScores(parsedscore, LocalScore);
                    }
                    else
                    {
                        // When the value is not an integer, it is read as a map keyed by player
                        // ID. If this player's key is absent, nothing is synced and ScoreUpdated
                        // is not raised.
                        var scoredict = (Dictionary<string, object>)result.GetValue(false);
                        foreach (KeyValuePair<string, object> item in scoredict)
                        {
                            if (item.Key == FBManager.FBID)
                            {
                                HandleScores(Convert.ToInt32(item.Value), LocalScore);
                                return;
                            }
                        }
                        Debug.Log("Stahlo se vsechno skore, ale moje (" + FBManager.FBID + ") mezi nimi nebylo");
                    }

                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Example: server 120 and local 90 store 120 locally and raise 120. Equal values write
        /// nothing but still raise the event.
        /// </summary>
        private void HandleScores(int server, int local)
        {
            if (server > local)
            {
                Debug.Log("Na serveru bylo skóre " + server + ". Proto se lokální " + local + " přepsalo!");
                UpdateLocalScore(server);
            }
            else if (local > server)
            {
                Debug.Log("Lokální skóre bylo " + local + ". Proto se serverové skóre " + server + " přepsalo!");
                PostScore(local);
            }
            else
            {
                Debug.Log("Lokální nejvyšší skóre je " + local + ", serverové taky " + server + ". Nedělám nic.");
            }
            RaiseScoreUpdated(Mathf.Max(server, local));
        }

        private void UpdateLocalScore(int newscore)
        {
            PlayerPrefs.SetInt("TopDistance", newscore);
        }
    }
}
