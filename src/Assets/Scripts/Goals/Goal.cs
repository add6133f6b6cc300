/*
 * Serializable base for achievement goals: progress arrives through Add, and implementations
 * report each progress change through Added and unlocking through Unlocked with a Reward. Claiming
 * is separate from unlocking, through TakeReward and the rewardTaken flag. The virtual Init
 * overloads and similar members do nothing here and are filled in by subclasses.
 */
using System;
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Goals
{
    [Serializable]
    public abstract class Goal
    {
        public int Key;

        public bool rewardTaken;
        public bool isUnlocked;

        public Goal(int key = -1)
        {
            Key = key;
        }

        public event Action<Reward> Unlocked;

        public event Action<Goal, int> Added;

        public virtual void Init(int neededBefore, int done)
        {

        }

        /// <summary>
        /// Returns Add as an Action&lt;int&gt;, so callers can feed progress counts without knowing
        /// the goal type.
        /// </summary>
        public virtual Action<int> GetAction()
        {
            return (Add);
        }

        public virtual Reward TakeReward()
        {
            return null;
        }

        protected void RaiseUnlocked(Reward rew)
        {
            // With no subscriber the unlock is only logged and the reward goes nowhere.
            if (Unlocked != null)
            {
                Unlocked(rew);
            }
            else
            {
                Debug.Log("ITS NOT WORKING BECAUSE THIS IS MULTIGOAL WITH ID " + Key);
            }
        }

        protected void RaiseAdded(int current)
        {
            if (Added != null)
            {
                Added(this, current);
            }
        }

        /// <summary>
        /// Shared by all goal instances and counts ShowCount calls.
        /// </summary>
        private static int counter = 0;
        public virtual void RegisterFor9()
        {
        }

        public void ShowCount()
        {
            counter++;
            string s = string.Format("This is {0}({1}); Key: {2}\n", GetType(), counter, Key);
            // Collects the number and method names of the Unlocked handlers into a text.
            s += "Size of invocation list: " + Unlocked.GetInvocationList().Length + "\n";
            Unlocked.GetInvocationList().Select(x => x.Method.Name).ToList().ForEach(x => s += x + "\n");
        }

        public void ResetRegistered()
        {
            // Drops every Unlocked handler at once; Added handlers stay.
            Unlocked = null;
        }

        public virtual void SetDataFromPlayerPrefs(MultiGoal g)
        {
        }

        public virtual void Init(SingleGoal mg, int neededBefore, MultiGoal multigoal = null)
        {

        }

        public virtual void Init(int neededBefore)
        {

        }

        public abstract int Target { get; }
        public abstract void Unlock(Reward reward);
        public abstract void Add(int i = 1);
        public abstract int GetStatus();
        public abstract int GetNeededBefore();
        public abstract float[] GetPartialStatus();
        public abstract string GetText();
        public abstract Reward GetReward();
        public abstract int GetDone();
        public abstract int GetLastTarget();
        public abstract bool IsReadyToBlink();
        public abstract Sprite GetIcon(int level);
        public virtual string GetScarfReward()
        {
            return string.Empty;
        }

    }
}
