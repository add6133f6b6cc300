/*
 * Holds one shared list of goals and relays their events. AddGoal subscribes RewardPlayer and
 * SetGoal to each goal. Register and UnRegister attach a goal's action, found by key, to an
 * emitter's Emitted event. TakeReward turns a reward into bones and a scarf. Goals must be added
 * before Init, Register9 or Register can have any effect.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Goals;
using UnityEngine;

public class GoalManager
{
    public static GoalManager Instance = new GoalManager();

    private List<Goal> goals = new List<Goal>();
    public List<Goal> Goals => goals;

    public event System.Action PlayerRewarded;
    public event System.Action<Goal, int> GoalCountChanged;

    public GoalManager()
    {
    }

    /// <summary>
    /// Saved data is matched to each goal by Key; a goal the save lacks gets null and starts over.
    /// </summary>
    public void Init(List<MultiGoal> ppData)
    {
        Debug.Log(ppData.Count);
        Debug.Log(goals.Count);
        for (int i = 0; i < goals.Count; i++)
        {
            goals[i].SetDataFromPlayerPrefs(ppData.Find(g => g.Key == goals[i].Key));
        }
    }

    public void Register9()
    {
        for (int i = 0; i < goals.Count; i++)
        {
            // Every goal except key 9 is hooked to goal 9, so this must run after all goals are
            // added.
            if (goals[i].Key != 9)
                goals[i].RegisterFor9();
        }
    }

    public void AddGoal(MultiGoal mg)
    {
        mg.Unlocked += RewardPlayer;
        mg.ShowCount();
        mg.Added += SetGoal;
        goals.Add(mg);
    }

    private void SetGoal(Goal g, int obj)
    {
        GoalCountChanged?.Invoke(g, obj);
    }

    private void RewardPlayer(Reward reward)
    {
        Debug.Log("Reward ready to obtain! " + reward);
        PlayerRewarded?.Invoke();
    }

    public Goal Register(IGoalEmitter emitter, int key)
    {
        // With no goals this returns null; otherwise First throws if no goal has the key.
        if (goals.Count <= 0) return null;

        var goal = goals.First(x => x.Key == key);
        emitter.Emitted += goal.GetAction();
        return goal;
    }

    public void OnDestroy()
    {
        PlayerDataController.Instance.SaveAll();
    }

    public void TakeReward(Reward rew)
    {
        PlayerDataController.Instance.AddBones(rew.Bones);
        if (!string.IsNullOrEmpty(rew.Scarf))
            PlayerDataController.Instance.UnlockScarf(rew.Scarf);
    }

    public void UnRegister(IGoalEmitter emitter, int key)
    {
        if (goals.Count <= 0) return;
        // The handler is removed only if GetAction returns a delegate equal to the one added in
        // Register.
        emitter.Emitted -= goals.First(x => x.Key == key).GetAction();
    }
}
