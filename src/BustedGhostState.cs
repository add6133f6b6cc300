/*
 * Ghost state after capture. On its first Move the ghost is parented to the cone and its Rigidbody
 * removed. It then heads toward cone-local targets while facing the player. Ordinary busted ghosts
 * pick a new random target on arrival or after 2 to 4 seconds. The ghost marked by SetFirst goes
 * to a single target at double speed, then sets the cone's CanMove and stops moving. This state
 * never changes.
 */
using UnityEngine;

public class BustedGhostState : GhostState
{
    private GhostsCone _gc;
    private Transform _pl;
    private Vector3 localTarget;
    private float timeToNextChange;
    private bool firstBust;
    private bool firstBustPlaced;
    private Vector2 randomizer = new Vector2(2f, 4f);
    private float speed = 0.02f;
    private bool first = true;


    public override void Init(GhostsCone gc, Transform pl)
    {
        _pl = pl;
        _gc = gc;
        timeToNextChange = 0;
        // Ending the game stops movement by zeroing speed, and continuing restores 0.02.
        PlayerScore.ThisPlayerScore.GameEnded += () => speed = 0;
        PlayerScore.ThisPlayerScore.GameContinued += () => speed = 0.02f;

    }

    public override void Move()
    {
        if (firstBustPlaced)
            return;
        if (first)
        {
            first = false;
            transform.SetParent(_gc.transform);
            Destroy(GetComponent<Rigidbody>());
        }
        if (timeToNextChange > 0)
            timeToNextChange -= Time.deltaTime;
        else if (!firstBust)
            FindNewTarget();


        Vector3 target = _gc.MakeLocalTargetGlobal(localTarget);
        Vector3 dir = target - transform.position;
        dir.Normalize();
        // The step is per frame, not scaled by deltaTime: 0.02 units normally, 0.04 for the first
        // bust.
        transform.position += dir * (speed * (firstBust ? 2 : 1));
        transform.LookAt(_pl);

        // Arrival means being within 0.1 units of the target's global position.
        if (Vector3.Distance(transform.position, target) < 0.1)
        {
            if (firstBust)
            {
                speed *= 3f;
                _gc.CanMove = true;
                // From here Move returns at once, so the ghost stays at its placed spot.
                firstBustPlaced = true;
                print("FIRST PLACED");
                localTarget = Vector3.zero;
            }
            else
                FindNewTarget();
        }
    }

    private void FindNewTarget()
    {
        timeToNextChange = Random.Range(randomizer.x, randomizer.y);
        localTarget = _gc.GetNewLocalPosition();
    }


    public override bool TryToChangeState()
    {
        return false;
    }

    public override void SetFirst()
    {
        firstBust = true;
    }
}
