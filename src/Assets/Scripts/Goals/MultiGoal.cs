/*
 * Tiered goal built from SingleGoal levels with rising thresholds, where current indexes the
 * active level. Progress goes only to the active level; when it unlocks, its Unlocked event
 * reaches Unlock here, which advances current and starts the next level from the previous target
 * and count. After the last level the whole goal unlocks, reports full achievement progress to
 * Social and raises Unlocked and Emitted. Rewards of finished levels are claimed one at a time
 * through TakeReward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Assets.Scripts.Goals
{
    [Serializable]
    public class MultiGoal : Goal, IGoalEmitter
    {
        public List<SingleGoal> goals = new List<SingleGoal>();

        public int current;

        private string keyToGP;

        private int counter;

        /// <summary>
        /// One level per threshold, paired with the reward at the same index, so rewards needs at
        /// least vals.Length entries; vals {10, 50, 100} gives NeededBefore values 0, 10 and 50.
        /// </summary>
        public MultiGoal(int key, int[] vals, Reward[] rewards, string text, string keyToGp) : base(key)
        {
            keyToGP = keyToGp;
            for (var i = 0; i < vals.Length; i++)
            {
                var v = vals[i];
                SingleGoal g = new SingleGoal(key, v, rewards[i], text);
                // Forwarding level unlocks and progress here is what advances the levels without
                // outside calls.
                g.Unlocked += Unlock;
                g.Added += Add;
                goals.Add(g);
                if (i > 0)
                {
                    g.NeededBefore = goals[i - 1].Target;
                }
            }
        }

        private void Add(Goal goal, int current)
        {
            RaiseAdded(current);
        }

        public override int Target
        {
            get { return 0; }
        }

        public event Action<int> Emitted;

        public override void RegisterFor9()
        {
            GoalManager.Instance.Register(this, 9);
        }

        /// <summary>
        /// Restores saved state: with no saved goal every level is reset to zero and locked;
        /// otherwise current and each level's flags and count are copied from the saved level at
        /// the same index, so the saved goal needs at least as many levels.
        /// </summary>
        public override void SetDataFromPlayerPrefs(MultiGoal g)
        {
            if (g == null)
            {
                current = 0;
                for (int i = 0; i < goals.Count; i++)
                {
                    goals[i].Init(i == 0 ? 0 : goals[i - 1].Target);
                }
            }
            else
            {
                current = g.current;
                for (int i = 0; i < goals.Count; i++)
                {
                    goals[i].Init(g.goals[i], i == 0 ? 0 : goals[i - 1].Target);
                }
            }
        }

        /// <summary>
        /// Every level gets the same count; a level whose target is already met unlocks through its
        /// Done setter, which re-enters Unlock here and advances current.
        /// </summary>
        public override void Init(int neededBefore, int done)
        {
            for (int i = 0; i < goals.Count; i++)
            {
                SingleGoal g = goals[i];
                if (i == 0)
                {
                    g.Init(0, done);
                }
                else
                {
                    g.Init(goals[i - 1].Target, done);
                }
            }
        }

        public void AddSingleGoal(SingleGoal goal)
        {
            this.goals.Add(goal);
        }

        public void AddSingleGoalRange(List<SingleGoal> goal)
        {
            this.goals.AddRange(goal);
        }

        public override void Unlock(Reward rew)
        {
            if (!isUnlocked)
            {
                current++;
                if (current < goals.Count)
                {

                    // Carries progress over: with thresholds 10 and 50, reaching 10 calls
                    // goals[1].Init(10, 10), so the second level starts at 0% of its 40-step
                    // range.
                    int prevTarget = goals[current - 1].Target;
                    int prevGoalsDone = goals[current - 1].Done;
                    Debug.Log(prevTarget + " : " + prevGoalsDone);
                    goals[current].Init(prevTarget, prevGoalsDone);
                    Debug.Log(string.Format("Multi Goal Unlocked to level {0}. New target is {1}, Taken: {2}", current,
                        GetText(), IsReadyToBlink()));
                }
                else
                {
                    isUnlocked = true;
                    Debug.Log("Max level, obtained gold!");
                    Debug.Log(keyToGP + ": Unlocked the achievement!");
                    // Reports 100 percent for the achievement id in keyToGP; the callback only
                    // logs the outcome.
                    Social.ReportProgress(keyToGP, 100.0, (success) =>
                    {
                        if (success)
                        {
                            Debug.Log("Done achievement!");
                        }
                        else
                        {
                            Debug.Log("Something went wrong!");
                        }
                    });
                    Debug.Log(Key + " RAISED THE LEGENDARY GOAL");
                    // rew is the reward passed up by the last level's unlock.
                    RaiseUnlocked(rew);
                    Debug.Log("This is called: " + (++counter) + " times");
                    if (Emitted != null)
                        Emitted(1);
                    else
                        Debug.Log("But Emitted is Null, so its the fkin problem!");
                }
                PlayerDataController.Instance.SaveAll();
            }
            else
            {
                Debug.Log(GetText() + " is already unlocked, doing nothig!");
            }
        }

        public override void Add(int i = 1)
        {
            // Progress is dropped once the whole goal is unlocked or current has passed the last
            // level.
            if (!isUnlocked)
            {
                if (current < goals.Count)
                {
                    goals[current].Add(i);
                }
            }
        }

        public override int GetStatus()
        {
            return current;
        }

        public override int GetNeededBefore()
        {
            return 0;
        }

        public override float[] GetPartialStatus()
        {
            // Each level's fraction as a percent, e.g. 0.25 becomes 25; a level counted past its
            // target gives more than 100.
            return goals.Select(x => x.GetPartialStatus()[0] * 100).ToArray();
        }

        public override string GetText()
        {
            if (current >= goals.Count)
                return "Done!";
            return goals[current].GetText();
        }

        public override Reward TakeReward()
        {
            // Claims the first unlocked level with an unclaimed reward and marks it taken, so
            // repeated calls hand out pending rewards in level order and return null when none
            // remain.
            if (goals.Any(x => !x.rewardTaken && x.isUnlocked))
            {
                var x = goals.First(x2 => !x2.rewardTaken && x2.isUnlocked);
                if (x != null)
                {
                    x.rewardTaken = true;
                    return x.GetReward();
                }
            }
            return null;
        }

        public override Reward GetReward()
        {
            if (current >= goals.Count)
                return null;
            return goals[current].GetReward();
        }

        public override int GetDone()
        {
            if (current < goals.Count)
            {
                return goals[current].GetDone();
            }
            return goals.Last().GetDone();
        }

        public override int GetLastTarget()
        {
            return goals.Last().GetLastTarget();
        }

        public override bool IsReadyToBlink()
        {
            return goals.Any(t => t.isUnlocked && !t.rewardTaken);
        }

        public override Sprite GetIcon(int level = 0)
        {
            // The icon follows the current level; the level argument is not used.
            return Resources.Load<Sprite>("Goals/Icons/icon" + Key + "_" + current);
        }

        public override string GetScarfReward()
        {
            return goals.Last().GetScarfReward();
        }
    }
}
