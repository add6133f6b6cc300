/*
 * Holds the player's wallet, cosmetics (huskies, scarves) and consumables (additions, upgrades) in
 * one shared instance, and persists them to PlayerPrefs. The expected order: Init reads the saved
 * husky index, scarf index and bones, then the Add methods register items, then Start selects the
 * saved husky and scarf and merges the "all_saves" JSON into the registered additions, upgrades
 * and goals. SaveAll writes the ints, each item under its own key, and the combined JSON. It also
 * tracks a daily ad limit and one-time social reward flags kept as PlayerPrefs keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class PlayerDataController
    {
        #region Events
        /// <summary>
        /// Receives the new total, not the change.
        /// </summary>
        public event Action<int> WalletChanged;
        public event Action<MenuHusky> HuskyChanged;
        public event Action<Scarf> ScarfChanged;
        #endregion //Events

        #region Getters/Setters - Documented variables
        public static PlayerDataController Instance = new PlayerDataController();
        /// <summary>
        /// Keyed by item Name.
        /// </summary>
        private Dictionary<string, Upgrade> _upgrades = new Dictionary<string, Upgrade>();
        public Dictionary<string, Upgrade> Upgrades
        {
            get { return _upgrades; }
        }

        private Dictionary<string, Addition> _additions = new Dictionary<string, Addition>();
        public Dictionary<string, Addition> Additions
        {
            get { return _additions; }
        }

        private List<Scarf> _scarves = new List<Scarf>();
        public List<Scarf> Scarves
        {
            get { return _scarves; }
        }

        private List<MenuHusky> _huskies = new List<MenuHusky>();
        public List<MenuHusky> Huskies
        {
            get { return _huskies; }
        }

        private int _bones;
        public int Bones
        {
            get
            {
                return _bones;
            }
        }

        /// <summary>
        /// These are indices into _scarves and _huskies, saved as ints.
        /// </summary>
        private int _currentScarf;
        private int _currentHusky;

        /// <summary>
        /// Reports 0 when no "REVIVE" addition is registered.
        /// </summary>
        public int CountOfRecoveries
        {
            get
            {
                return this.Additions.ContainsKey("REVIVE") ? this.Additions["REVIVE"].Count : 0;
            }
        }

        private PlayerScoreRecord me;
        public PlayerScoreRecord MyFacebookRecord
        {
            get { return me; }
            set { me = value; }
        }
        #endregion //Getters/Setters - Documented variables

        #region Methods
        /// <summary>
        /// Throws KeyNotFoundException if no "REVIVE" addition is registered; with a zero count it
        /// does nothing.
        /// </summary>
        public void UseRecovery()
        {
            var addition = Additions["REVIVE"];
            if (addition.Count > 0)
                addition.Use();
        }

        /// <summary>
        /// Returns false when no additions are registered or the count is zero. If other additions
        /// exist but "HEADSTART" does not, the indexer throws.
        /// </summary>
        public bool UseHeadStart()
        {
            if (this.Additions.Count <= 0)
                return false;

            var addition = this.Additions["HEADSTART"];
            if (addition.Count <= 0)
                return false;

            addition.Use();

            return true;
        }

        public bool UseDoubleBones()
        {
            if (this.Additions.Count <= 0)
                return false;

            // Same checks as UseHeadStart, for the "DOUBLE BONES" key.
            var addition = this.Additions["DOUBLE BONES"];
            if (addition.Count <= 0)
                return false;

            addition.Use();

            return true;
        }

        public void Init()
        {
            _currentHusky = PlayerPrefs.GetInt("CurrentHusky", 0);
            _currentScarf = PlayerPrefs.GetInt("CurrentScarf", 0);
            _bones = PlayerPrefs.GetInt("Bones", 0);
        }

        /// <summary>
        /// Huskies and scarves must already be registered. A saved index past the end of a list
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void Start()
        {
            this.ChangeHusky(Huskies[_currentHusky]);
            this.ChangeScarf(Scarves[_currentScarf]);
            this.LoadDataFromJson();
        }

        /// <summary>
        /// When "all_saves" is missing or empty, it logs and returns, leaving every item at its
        /// registered values.
        /// </summary>
        public void LoadDataFromJson()
        {
            string json = PlayerPrefs.GetString("all_saves", String.Empty);
            if (String.IsNullOrEmpty(json))
            {
                Debug.Log("prázdná data");
                return;
            }

            SerializedData data = JsonUtility.FromJson<SerializedData>(json);

            // Goals are rebuilt from the save's goals list before any additions or upgrades are
            // touched.
            GoalManager.Instance.Init(data.goals);
            List<Addition> additions = Additions.Values.ToList();
            // Saved additions and upgrades are matched by name; one the save does not hold keeps
            // its own value.
            for (int i = 0; i < additions.Count; i++)
            {
                additions[i].Init(data.additions.Find(a => a.Name == additions[i].Name) ?? additions[i]);
            }

            List<Upgrade> upgrades = Upgrades.Values.ToList();
            for (int i = 0; i < upgrades.Count; i++)
            {
                upgrades[i].Init(data.upgrades.Find(u => u.Name == upgrades[i].Name) ?? upgrades[i]);
            }

        }

        public void OnLevelWasLoaded(int level)
        {
        }


        private void OnGameEnded()
        {
            // The bones earned are read from the PlayerScore on the object tagged "Player" and
            // added to the wallet.
            int val = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScore>().Bones;
            Debug.Log("Earned " + val + " bones");
            this.AddBones(val);
        }

        public void AddUpgrade(Upgrade u)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name.
            _upgrades.Add(u.Name, u);
        }

        public void AddAddition(Addition a)
        {
            _additions.Add(a.Name, a);
        }

        public void AddBones(int val)
        {
            // Negative values spend bones, with no floor check. For example, 120 plus 500 gives
            // 620, and listeners receive 620.
            _bones += val;
            if (WalletChanged != null)
                WalletChanged(_bones);
        }

        public void AddHusky(MenuHusky h)
        {
            _huskies.Add(h);
        }

        public void AddScarf(Scarf s)
        {
            _scarves.Add(s);
        }

        /// <summary>
        /// An unknown name only logs an error.
        /// </summary>
        public void UnlockScarf(string s)
        {
            Scarf scarf = this._scarves.FirstOrDefault(sc => sc.Name == s);
            if (scarf != null)
                scarf.Unlock();
            else
                Debug.LogError("Cannot find scarf with name " + s);
        }

        public MenuHusky GetHuskyByIndex(int index)
        {
            return this.Huskies[index];
        }

        public Scarf GetScarfByIndex(int index)
        {
            return this.Scarves[index];
        }

        public MenuHusky GetCurrentHusky()
        {
            return this._huskies[this._currentHusky];
        }
        public Scarf GetCurrentScarf()
        {
            return this._scarves[this._currentScarf];
        }

        /// <summary>
        /// A locked husky still raises HuskyChanged but leaves the saved selection unchanged.
        /// </summary>
        public void ChangeHusky(MenuHusky h)
        {
            if (h.IsUnlocked)
                this._currentHusky = this._huskies.IndexOf(h);

            if (HuskyChanged != null)
                HuskyChanged(h);
        }

        public void ChangeScarf(Scarf s)
        {
            // No unlock check here. A scarf not in the list sets the index to -1.
            _currentScarf = _scarves.IndexOf(s);

            if (ScarfChanged != null)
                ScarfChanged(s);
        }

        /// <summary>
        /// Each JSON array is built by string concatenation, and Substring removes the comma after
        /// the last element: "[a,b," becomes "[a,b]".
        /// </summary>
        public void SaveAll()
        {
            PlayerPrefs.SetInt("CurrentHusky", _currentHusky);
            PlayerPrefs.SetInt("CurrentScarf", _currentScarf);
            PlayerPrefs.SetInt("Bones", _bones);
            string ad, up, go, json;

            ad = "[";
            List<Addition> als = Additions.Values.ToList();
            for (int i = 0; i < als.Count; i++)
            {
                json = JsonUtility.ToJson(als[i]);
                PlayerPrefs.SetString("addition_" + als[i].Name, json);
                ad += json + ",";
            }
            ad = ad.Substring(0, ad.Length - 1) + "]";

            up = "[";
            List<Upgrade> ups = Upgrades.Values.ToList();
            for (int i = 0;
                i < ups.Count;
                i++)
            {
                json = JsonUtility.ToJson(ups[i]);
                PlayerPrefs.SetString("upgrade_" + ups[i].Name, json);
                up += json + ",";
            }
            up = up.Substring(0, up.Length - 1) + "]";

            go = "[";
            List<Goals.Goal> gos = GoalManager.Instance.Goals;
            for (int i = 0; i < gos.Count; i++)
            {
                json = JsonUtility.ToJson(gos[i]);
                PlayerPrefs.SetString("goal_" + gos[i].Key, json);
                go += json + ",";
            }
            go = go.Substring(0, go.Length - 1) + "]";
            json = "{";
            json += "\"additions\": " + ad + ",";
            json += "\"upgrades\": " + up + ",";
            json += "\"goals\": " + go;
            json += "}";
            // Below 150 characters the combined save is not written and the previous "all_saves"
            // stays. The ints and per-item keys above are already stored by then.
            if (json.Length < 150)
                return;
            PlayerPrefs.SetString("all_saves", json);
        }

        public void OnDestroy()
        {
            this.SaveAll();
        }

        public bool OwnsHusky()
        {
            return MenuHusky.IsHuskyUnlocked;
        }

        /// <summary>
        /// Falls back to the first scarf when no name matches; an empty list throws.
        /// </summary>
        public Scarf GetScarfByName(string scarf)
        {
            for (int i = 0; i < this.Scarves.Count; i++)
            {
                if (this.Scarves[i].Name == scarf)
                    return this.Scarves[i];
            }
            return this.Scarves[0];
        }

        /// <summary>
        /// The counter key includes today's date, so each day starts a new count at 0.
        /// </summary>
        public void AdSeen()
        {
            string key = GetTodaysAdKey();
            int val = PlayerPrefs.GetInt(key, 0);
            val++;
            PlayerPrefs.SetInt(key, val);
        }

        /// <summary>
        /// Allows three ads a day: counts 0, 1 and 2 pass, and after the third AdSeen the count is
        /// 3 and this returns false.
        /// </summary>
        public bool CanSeeMoreAdsInBonesShop()
        {
            string key = GetTodaysAdKey();
            int val = PlayerPrefs.GetInt(key, 0);
            return val < 3;
        }

        /// <summary>
        /// Only the key's presence matters; the stored 1 is never read.
        /// </summary>
        public bool AlreadyGotInvitationReward()
        {
            return PlayerPrefs.HasKey("InvitationReward");
        }


        public bool AlreadyGotShareReward()
        {
            return PlayerPrefs.HasKey("ShareReward");
        }

        public void ShareRewardTaken()
        {
            PlayerPrefs.SetInt("ShareReward", 1);
        }

        public void InvitationRewardTaken()
        {
            PlayerPrefs.SetInt("InvitationReward", 1);
        }

        /// <summary>
        /// Always true, whatever FacebookLoginRewardTaken has stored.
        /// </summary>
        public bool AlreadyGotFacebookLoginReward()
        {
            return true;
        }

        public void FacebookLoginRewardTaken()
        {
            PlayerPrefs.SetInt("FacebookLoginReward", 1);
        }

        public bool AlreadyGotInstagramFollowReward()
        {
            return PlayerPrefs.HasKey("InstagramFollowReward");
        }

        public void InstagramFollowRewardTaken()
        {
            PlayerPrefs.SetInt("InstagramFollowReward", 1);
        }

        public bool AlreadyGotFacebookLikeReward()
        {
            return PlayerPrefs.HasKey("FacebookLikeReward");
        }

        public void FacebookLikeRewardTaken()
        {
            PlayerPrefs.SetInt("FacebookLikeReward", 1);
        }

        private string GetTodaysAdKey()
        {
            // The "d" format follows the current culture's short date pattern.
            return DateTime.Now.Date.ToString("d") + "#ads";
        }

        public int GetCountOfShares()
        {
            return PlayerPrefs.GetInt("Shares", 0);
        }

        public void AddCountShare()
        {
            int shares = GetCountOfShares();
            PlayerPrefs.SetInt("Shares", shares + 1);
        }


        #endregion
    }

    /// <summary>
    /// The field names match the "additions", "upgrades" and "goals" keys SaveAll writes. Goals are
    /// read as Goals.MultiGoal, though they are saved from GoalManager's Goals.Goal list.
    /// </summary>
    public class SerializedData
    {
        public List<Addition> additions;
        public List<Upgrade> upgrades;
        public List<Goals.MultiGoal> goals;
    }
}
