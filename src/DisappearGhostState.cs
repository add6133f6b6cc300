/*
 * Final ghost state. Its first Move destroys the motor and schedules the ghost's removal in three
 * seconds. The ghost then slides back along local z at one unit per second.
 */
using UnityEngine;

internal class DisappearGhostState : GhostState {

    bool frameAfterDiappearCalled = true;
    public override void Move()
    {
        if(frameAfterDiappearCalled)
        {
            Destroy(Motor);
            frameAfterDiappearCalled = false;
            Destroy(gameObject, 3);
        }
        transform.localPosition -= (Vector3.forward * Time.deltaTime);
    }

    public override bool TryToChangeState()
    {
        return false;
    }
}
