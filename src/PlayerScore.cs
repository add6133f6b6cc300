using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's score on the Player: the metres run and the bones collected. A tree or a rock ends the
/// run unless the husky is immortal. Each crash reports to the goals what the run has added since
/// the last report.
/// </summary>
public class PlayerScore : MonoBehaviour
{
    public static PlayerScore ThisPlayerScore;

    public RunAudioManager RunAudioManager;
    public float ImmortalTime = 6f;

    public event System.Action GameEnded;
    public event System.Action GameContinued;

    private float _startZ;
    private bool _immortal;
    private bool _ended;
    private int _puppies;

    private float _reportedDistance;
    private int _reportedBones;
    private int _reportedPuppies;

    private Dictionary<int, GoalEmitter> _emitters = new Dictionary<int, GoalEmitter>();

    /// <summary>
    /// Emits to one goal.
    /// </summary>
    private class GoalEmitter : IGoalEmitter
    {
        public event System.Action<int> Emitted;
        public Assets.Scripts.Goals.Goal Goal;

        public void Emit(int count)
        {
            if (count > 0 && Emitted != null)
                Emitted(count);
        }
    }

    public float Distance { get; private set; }

    public int Bones { get; private set; }

    private void Awake()
    {
        ThisPlayerScore = this;
    }

    private void Start()
    {
        _startZ = transform.position.z;
        // 0 trees hit, 1 rocks hit, 2 metres in one run, 3 metres in total, 4 bones in one run,
        // 5 bones in total, 8 puppies saved.
        foreach (int key in new[] { 0, 1, 2, 3, 4, 5, 8 })
        {
            var emitter = new GoalEmitter();
            emitter.Goal = GoalManager.Instance.Register(emitter, key);
            _emitters.Add(key, emitter);
        }
    }

    private void Update()
    {
        if (!_ended)
            Distance = Mathf.Max(Distance, transform.position.z - _startZ);
    }

    public void CollectedBone()
    {
        Bones++;
    }

    public void CollectedPuppy(int count)
    {
        Bones += count;
        _puppies++;
    }

    public void MakeMeImmortal()
    {
        _immortal = true;
        CancelInvoke("MakeMeMortal");
        Invoke("MakeMeMortal", ImmortalTime);
    }

    private void MakeMeMortal()
    {
        _immortal = false;
    }

    public void RegisterContinue(InGamePanelManager manager)
    {
        manager.GameContinued += OnGameContinued;
    }

    private void OnGameContinued()
    {
        _ended = false;
        GameContinued?.Invoke();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (_immortal || _ended)
            return;
        if (collision.collider.CompareTag("Tree"))
            Emit(0, 1);
        else if (collision.collider.CompareTag("Rock"))
            Emit(1, 1);
        else
            return;
        _ended = true;
        ReportRun();
        GameEnded?.Invoke();
    }

    /// <summary>
    /// Totals get what was added since the last report; a one-run goal gets only what this run has
    /// above the count the goal already holds.
    /// </summary>
    private void ReportRun()
    {
        Emit(3, (int)Distance - (int)_reportedDistance);
        Emit(5, Bones - _reportedBones);
        Emit(8, _puppies - _reportedPuppies);
        _reportedDistance = Distance;
        _reportedBones = Bones;
        _reportedPuppies = _puppies;
        EmitAbove(2, (int)Distance);
        EmitAbove(4, Bones);
    }

    private void Emit(int key, int count)
    {
        _emitters[key].Emit(count);
    }

    private void EmitAbove(int key, int runValue)
    {
        GoalEmitter emitter = _emitters[key];
        if (emitter.Goal != null)
            emitter.Emit(runValue - emitter.Goal.GetDone());
    }

    private void OnDestroy()
    {
        foreach (var pair in _emitters)
            GoalManager.Instance.UnRegister(pair.Value, pair.Key);
    }
}
