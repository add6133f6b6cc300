/*
 * One goal with a numeric target, counted from neededBefore so it can act as a MultiGoal level.
 * Writing Done recomputes partialStatus, raises Added and unlocks at the target, while restoring
 * saved data writes the field directly to skip those side effects.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Goals
{
    [Serializable]
    public class SingleGoal : Goal
    {
        /// <summary>
        /// Every write runs the side effects, so Add and Init(int, int) can unlock; the isUnlocked
        /// check makes that happen at most once until Init(int) clears the flag.
        /// </summary>
        public int Done
        {
            get { return done; }
            private set
            {
                done = value;
                RecountPartialStatus();
                RaiseAdded(done);
                if (done >= target && !isUnlocked)
                {
                    Unlock(reward);
                }
            }
        }

        private Reward reward;
        private int target;
        private int neededBefore;

        public int done;
        private string text;

        public float partialStatus;

        public override int Target
        {
            get { return target; }
        }

        public int NeededBefore
        {
            get { return neededBefore; }
            set { neededBefore = value; }
        }

        public SingleGoal(int key, int target, Reward reward, string text) : base(key)
        {
            this.target = target;
            Key = key;
            this.reward = reward;
            this.text = text;
        }

        public override void Init(int neededBefore)
        {
            this.neededBefore = neededBefore;
            // Resets the count through the setter, raising Added with 0, before clearing the claim
            // and unlock flags.
            this.Done = 0;
            rewardTaken = false;
            isUnlocked = false;
        }

        public override void Init(int neededBefore, int done)
        {
            this.neededBefore = neededBefore;
            this.Done = done;
        }

        private MultiGoal multigoalRef;

        public override void Init(SingleGoal mg, int neededBefore, MultiGoal multigoal = null)
        {
            multigoalRef = multigoal;
            this.neededBefore = neededBefore;
            this.rewardTaken = mg.rewardTaken;
            this.isUnlocked = mg.isUnlocked;
            // Writing the field rather than Done restores the saved count without raising Added or
            // Unlocked.
            this.done = mg.done;
            RecountPartialStatus();
        }

        private void RecountPartialStatus()
        {
            // Fraction of the range from neededBefore to target: neededBefore 10, target 50 and
            // done 30 give 20 / 40 = 0.5. Counts below neededBefore give 0, counts past target
            // exceed 1, and float division makes equal bounds give infinity or NaN instead of an
            // exception.
            partialStatus = (float)Mathf.Max(0, done - neededBefore) / (target - neededBefore);
        }

        public override int GetDone()
        {
            return Done;
        }

        public override int GetLastTarget()
        {
            return Target;
        }

        public override bool IsReadyToBlink()
        {
            // True whenever the reward is unclaimed, whether or not the goal is unlocked.
            return !rewardTaken;
        }

        public override void Unlock(Reward rew)
        {
            if (!isUnlocked)
            {
                Debug.Log("Single Goal Unocked!");
                isUnlocked = true;
                RaiseUnlocked(rew);
            }
        }

        public override void Add(int i = 1)
        {
            Done += i;
        }

        public override int GetStatus()
        {
            return isUnlocked ? 3 : 0;
        }

        public override int GetNeededBefore()
        {
            return neededBefore;
        }

        public override float[] GetPartialStatus()
        {
            return new[] { partialStatus };
        }

        public override string GetText()
        {
            // Fills the placeholder "***" with the target, e.g. target 500 turns "Run *** m" into
            // "Run 500 m".
            return text.Replace("***", target.ToString());
        }

        public override Reward GetReward()
        {
            return reward;
        }

        public override Sprite GetIcon(int level)
        {
            return Resources.Load<Sprite>("Goals/Icons/icon" + Key + "_" + level);
        }


        public override string GetScarfReward()
        {
            if (!string.IsNullOrEmpty(reward.Scarf))
            {
                return reward.Scarf;
            }
            // Without its own scarf it falls back to the owning MultiGoal, which is set only by
            // the Init overload that receives it.
            return multigoalRef.GetScarfReward();
        }
    }
}
