/*
 * Ghost state that chases the player. Each Move lays five points ahead of the player along z and
 * picks one to steer toward. It then eases its yaw toward that point while pushing forward at a
 * fixed speed. The state ends once GhostsCone reports the ghost inside the cone: the motor is
 * disabled and the ghost is handed to the cone.
 */
using UnityEngine;

public class AggroGhostState : GhostState {
    private Transform _player;

    Vector3[] levelPoints = new Vector3[5];
    int level, current;

    GhostsCone gc;

    float speed = 6f;
    float rotSmoothing = 0.2f;
    public override void Init(int level, Transform pr, GhostsCone gc)
    {
        this.level = level;
        _player = pr;
        current = 0;
        this.gc = gc;
    }

    public override void Move()
    {
        for (int i = 0; i < levelPoints.Length; i++)
        {
            levelPoints[i] = _player.position + Vector3.forward * (5 - i);
        }

        // Example: with the player at z 10 the points sit at z 15, 14, 13, 12 and 11. The index
        // moves on by one only while the current point's z exceeds the ghost's z, and Min keeps it
        // at 4 or below.
        current = Mathf.Min(getBestToFollow(levelPoints), levelPoints.Length-1);

        Quaternion q = Quaternion.LookRotation((levelPoints[current] - transform.position), Vector3.up);
        Vector3 a = q.eulerAngles;
        Vector3 res = Vector3.Lerp(transform.rotation.eulerAngles, a, rotSmoothing);
        // Only yaw survives, so the ghost turns on the ground plane without pitching or rolling.
        res.x = res.z = 0;
        // The push uses transform.forward as it was before this frame's rotation is applied.
        Motor.ApplyMove(transform.forward * speed);
        Motor.ApplyRotation(res);
    }

    int getBestToFollow(Vector3[] levelPoints)
    {
        if (levelPoints[current].z > transform.position.z)
            return current + 1;
        return current;
    }

    public override bool TryToChangeState()
    {
        if (gc.IsVectorInCone(transform.position))
        {
            Motor.enabled = false;
            gc.AddGhostToCone(GetComponent<Ghost>());
            return true;
        }
        return false;
    }
}
