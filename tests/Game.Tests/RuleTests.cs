/*
 * Checks single game rules through the Game helper, which starts or resets the game and plays
 * scripted steps such as "click", "key", "swipe" and "wait". The assertions read shared
 * singletons: PlayerDataController, GoalManager, FBManager, the effectors and the static
 * Difficulty counter. Most facts reset that state first with Game.Start, Game.Fresh or Game.ToRun.
 * The difficulty fact instead sets Difficulty.Counter directly. The scoring fact borrows
 * RunTests.InTheWay to put a tree or a rock in front of the husky.
 */
using System.Linq;
using Assets;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using Assets.Scripts.Goals;
using TELSALIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the jobs rest on, grouped by what they guard.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Indexes GoalManager's goals by key and casts the entry to MultiGoal, so a key holding
        /// another goal type throws InvalidCastException instead of returning a wrong goal.
        /// </summary>
        static MultiGoal Goal(int key) { return (MultiGoal)GoalManager.Instance.Goals[key]; }

        [Fact]
        public void BuyRules_UpgradesTakeTheExactPrice()
        {
            // With 500 bones the first purchase must bring the level to 1 and the balance to
            // exactly 0, so the headlamp's first level costs exactly 500.
            Game.Start(bones: 500);
            Upgrade lamp = PlayerDataController.Instance.Upgrades["HEADLAMP"];
            lamp.Buy();
            Assert.Equal(1, lamp.CurrentLevel);
            Assert.Equal(0, PlayerDataController.Instance.Bones);
            // The balance is now 0, so this second purchase must leave the level at 1.
            lamp.Buy();
            Assert.Equal(1, lamp.CurrentLevel);
        }

        [Fact]
        public void Saving_AllSavesRestoresTierProgressAndSkipsANearlyEmptySave()
        {
            // With nothing played yet, SaveAll must write no "all_saves" key at all.
            Game.Fresh();
            PlayerDataController.Instance.SaveAll();
            Assert.False(PlayerPrefs.HasKey("all_saves"));

            Game.Start();
            // Filling goal 1's first tier with 120 and taking its reward gives the restored save a
            // tier state to check.
            Goal(1).Add(120);
            Goal(1).TakeReward();
            PlayerDataController.Instance.Additions["REVIVE"].Buy();
            PlayerDataController.Instance.AddBones(1000);
            PlayerDataController.Instance.Additions["REVIVE"].Buy();
            PlayerDataController.Instance.SaveAll();
            string saved = PlayerPrefs.GetString("all_saves");

            Game.Fresh();
            // A save from before HeadStart was sold: the others are matched by name.
            PlayerPrefs.SetString("all_saves", System.Text.RegularExpressions.Regex.Replace(saved, "\\{[^{}]*\"HeadStart\"[^{}]*\\},", ""));
            Host.Program.Start(7, null);
            // Gives the host half a second to load the edited save before the goals are read.
            Game.Do("wait 0.5");
            MultiGoal rocks = Goal(1);
            // current is 1 because tier 0 was completed and its reward taken before saving.
            Assert.Equal(1, rocks.current);
            Assert.Equal(120, rocks.goals[0].done);
            Assert.True(rocks.goals[0].rewardTaken);
            // The restored goal offers no reward here, so the reward taken before saving can't be
            // taken a second time.
            Assert.Null(rocks.TakeReward());
            Assert.Equal(1, PlayerDataController.Instance.CountOfRecoveries);
            // The HeadStart entry was cut from the save, so its count restores as 0 while the
            // other entries still load.
            Assert.Equal(0, PlayerDataController.Instance.Additions["HEADSTART"].Count);
        }

        [Fact]
        public void Ranking_AHigherLocalBestIsPostedToFacebook()
        {
            Game.Start();
            // The local best (300) is set higher than the score posted below (50).
            PlayerPrefs.SetInt("TopDistance", 300);
            Game.Do("click Options", "click Facebook", "click Back");
            FBManager.Instance.PostScore(50);
            Game.Do("click Ranking");
            int posted = 0;
            // The handler is attached before the request so the reply, which arrives during the
            // next wait, is caught.
            FBManager.Instance.MyScoreDownloaded += s => posted = s;
            FBManager.Instance.GetFBScoreOfCurrentUser();
            Game.Do("wait 0.1");
            Assert.Equal(300, posted);
            Assert.Equal("300 m", Game.Text("PersonalRecord"));
        }

        [Fact]
        public void Difficulty_StepsUpEveryThirdPieceAndTruncatesCounts()
        {
            Difficulty.Counter = 2;
            // The expected levels step up every third piece: counter 2 gives 1 and counter 3 gives
            // 2.
            Assert.Equal(1, Difficulty.Current.diff);
            Difficulty.Counter = 3;
            Assert.Equal(2, Difficulty.Current.diff);
            Difficulty.Counter = 40;
            // Counter 40 is expected to give level 5.
            Assert.Equal(5, Difficulty.Current.diff);
            Difficulty.Counter = 0;
            // At counter 0, 160 percent is expected to give 3 bonuses and 20 percent to give no
            // ghosts, with the fraction dropped.
            Assert.Equal(3, Difficulty.Current.GetBonusCountByPerc(160));
            Assert.Equal(0, Difficulty.Current.GetGhostCountByPerc(20));
        }

        [Fact]
        public void Cone_HoldsPointsBehindItWithinItsWidthAndCapsThePack()
        {
            Game.ToRun();
            var cone = Object.FindObjectOfType<GhostsCone>();
            Vector3 tip = cone.transform.position;
            // One unit sideways and two behind the tip is inside. Two sideways at the same depth
            // is too wide, a point ahead is outside, and the tip itself is outside.
            Assert.True(cone.IsVectorInCone(tip + new Vector3(1, 0, -2)));
            Assert.False(cone.IsVectorInCone(tip + new Vector3(2, 0, -2)));
            Assert.False(cone.IsVectorInCone(tip + new Vector3(0, 0, 1)));
            Assert.False(cone.IsVectorInCone(tip));

            var pieces = Object.FindObjectsOfType<PathPiece>();
            // One ghost more than MaxGhosts is spawned 100 units ahead, away from the husky.
            var ghosts = Enumerable.Range(0, cone.MaxGhosts + 1)
                .Select(i => Object.Instantiate(pieces[0].Ghost[0], tip + Vector3.forward * 100, Quaternion.identity).GetComponent<Ghost>()).ToList();
            // The run is paused while the ghosts are added and resumed afterwards.
            Game.Do("key Escape", "wait 0.1");
            ghosts.ForEach(cone.AddGhostToCone);
            Game.Do("key Escape", "wait 1");
            // Unity's bool conversion is false for a destroyed object. The surplus ghost at index
            // 1 is still alive after 1 s but gone after 3 more, while its neighbours stay.
            Assert.True(ghosts[1]);
            Game.Do("wait 3");
            Assert.False(ghosts[1]);
            Assert.True(ghosts[0] && ghosts[2]);
        }

        [Fact]
        public void Effectors_BlocksIgnoreTheirPickupAndARepickRestartsTheTimer()
        {
            Game.ToRun();
            var speed = (SpeedEffector)EffectorParent.GetEffector(typeof(SpeedEffector));
            var control = (ControlEffector)EffectorParent.GetEffector(typeof(ControlEffector));
            // With both blocks set, a slowing pickup (0.8) must leave the speed at 1 and a switch
            // pickup must leave controls unswapped.
            speed.blockSlowing = true;
            control.blockSwiching = true;
            speed.DoEffect(3, 0.8f);
            control.DoEffect(3);
            Assert.Equal(1f, speed.Speed);
            Assert.False(control.IsSwitched);
            speed.DoEffect(3, 1.15f);
            Game.Do("wait 2");
            // This second pick of the same 3 s speed-up comes after 2 s, so the speed still reads
            // 1.15 at 4 s. It returns to 1 only 3.2 s after the second pick.
            speed.DoEffect(3, 1.15f);
            Game.Do("wait 2");
            Assert.Equal(1.15f, speed.Speed);
            Game.Do("wait 1.2");
            Assert.Equal(1f, speed.Speed);
        }

        [Fact]
        public void Score_ATreeAndARockCountApartAndOneRunGoalsGetTheExcess()
        {
            Game.Start();
            // Goal 2 starts at 15 so the check below shows it keeps the larger of that value and
            // this run's distance.
            Goal(2).Add(15);
            Game.Do("click Play", "wait 0.2", "click Tutorial");
            RunTests.InTheWay(p => p.Blocks, "Tree");
            Game.Do("wait 0.5");
            Assert.NotNull(Game.Named("PreEndInGamePanel"));
            // Hitting a tree counts toward goal 0 only; goal 1 stays at 0 until a rock is hit in
            // the second run.
            Assert.Equal(1, Goal(0).GetDone());
            Assert.Equal(0, Goal(1).GetDone());
            int distance = (int)PlayerScore.ThisPlayerScore.Distance;
            // Goal 3 takes exactly this run's distance.
            Assert.Equal(distance, Goal(3).GetDone());
            Assert.Equal(System.Math.Max(15, distance), Goal(2).GetDone());

            Game.Do("click NoThanks", "click Restart", "wait 0.2");
            RunTests.InTheWay(p => p.Blocks, "Rock");
            Game.Do("wait 0.5");
            Assert.Equal(1, Goal(0).GetDone());
            Assert.Equal(1, Goal(1).GetDone());
        }

        [Fact]
        public void Tutorial_HoldsTheFirstRunUntilTappedAndIsSeenOnce()
        {
            // A separate prefs store lets Game.Restart bring back the first run's saved flags.
            string prefs = Game.TempPrefs();
            Game.Start(prefs: prefs);
            Game.Do("click Play", "wait 1");
            Assert.NotNull(Game.Named("Tutorial"));
            // Distance is 0 because the first run waits on the tutorial until it is tapped.
            Assert.Equal(0f, PlayerScore.ThisPlayerScore.Distance);
            Game.Do("click Tutorial", "wait 0.5");
            Assert.True(PlayerScore.ThisPlayerScore.Distance > 0);

            Game.Restart(prefs);
            Game.Do("click Play", "wait 0.5");
            // After the restart with the same prefs the tutorial is gone and the run starts by
            // itself.
            Assert.Null(Game.Named("Tutorial"));
            Assert.True(PlayerScore.ThisPlayerScore.Distance > 0);
        }

        [Fact]
        public void Ability_NormalHuskyHasNoneAndFoxySpeedsUp()
        {
            Game.ToRun();
            var ability = Object.FindObjectOfType<SpecialAbility>();
            var speed = (SpeedEffector)EffectorParent.GetEffector(typeof(SpeedEffector));
            // After 31 s the ability bar is full, yet with the normal husky a swipe down leaves
            // the speed at 1 and keeps the bar full.
            Game.Do("wait 31", "swipe down");
            Assert.Equal(1f, speed.Speed);
            Assert.Equal(1f, ability.Fill.fillAmount);

            // With the fox husky, the same swipe raises the speed and drains the bar below 0.05.
            Husky.SetHusky(new FoxyHusky());
            Game.Do("swipe down");
            Assert.True(speed.Speed > 1);
            Assert.True(ability.Fill.fillAmount < 0.05f);
        }

        [Fact]
        public void Menu_OneMusicPlayerAcrossScenesAndShortOrUpwardDragsDoNotSwipe()
        {
            Game.Start();
            // Going from the run scene back to the menu must leave exactly one MusicPlayer and one
            // FBManager.
            Game.Do("click Play", "wait 0.2", "click Pause", "click Menu", "wait 0.5");
            Assert.Single(Object.FindObjectsOfType<MusicPlayer>());
            Assert.Single(Object.FindObjectsOfType<FBManager>());
            Transform husky = Game.Named("Husky").transform;
            // An upward drag must leave the husky's yaw at 0, within one decimal place.
            Game.Do("swipe up", "wait 1.2");
            Assert.Equal(0, husky.eulerAngles.y, 1);
            var manager = Object.FindObjectOfType<MenuPanelManager>();
            Game.Do("click Shop", "click BonesButton");
            // Switching screens in code away from the bones store and then pressing Escape must
            // both leave the main menu current.
            manager.SwitchScreens(MenuPanelType.MainMenuPanel);
            Assert.Equal(MenuPanelType.MainMenuPanel, manager.Current);
            Game.Do("key Escape");
            Assert.Equal(MenuPanelType.MainMenuPanel, manager.Current);
        }
    }
}
