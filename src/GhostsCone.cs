/*
 * Moves a region that trails a followed object and picks random points in a widening wedge behind
 * it. Update copies the target's x, and its z plus the offset, while keeping the region's own
 * height. GetNewLocalPosition and IsVectorInCone share one rule: the half-width equals the depth.
 * returnedFirst makes the first point after Start or SetRestart the cone origin.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

public class GhostsCone : FollowPlayer
{
    private bool returnedFirst;
    public int MaxGhosts;
    public bool CanMove;
    private List<Ghost> ghostsInCone = new List<Ghost>();

    private void Start()
    {
        returnedFirst = false;
    }

    protected override void Update()
    {
        _transform.position = new Vector3(ObjectToFollow.position.x, _transform.position.y,
            ObjectToFollow.position.z + _offset.z);
    }


    public void GetCloser()
    {
    }


    public void AddGhostToCone(Ghost g)
    {
        ghostsInCone.Add(g);
        // Past MaxGhosts, one stored ghost is removed and told to disappear, so the count drops
        // back to MaxGhosts.
        if (ghostsInCone.Count > MaxGhosts)
            TakeCareOfFirstGhost();
    }

    private void TakeCareOfFirstGhost()
    {
        var g = ghostsInCone[1];
        ghostsInCone.Remove(g);
        g.Disappear();
    }

    public override void GetCloserContinuously(float amount)
    {
        if (!CanMove)
            return;
        _offset = _offset + Vector3.forward * amount;
        base.GetCloserContinuously(amount);
    }

    private float GetXByZ(float z)
    {
        return z;
    }

    public Vector3 GetNewLocalPosition()
    {
        if (!returnedFirst)
        {
            returnedFirst = true;
            print("RETURNED FIRST CHANGED TO TRUE!");
            return new Vector3(0, 0, GetXByZ(0));
        }

        // Example: randomz 2.5 allows x in [-2.5, 2.5], which gives a point such as (1, 0, -2.5)
        // behind the cone.
        var randomz = Random.Range(0f, 4f);
        var xmax = GetXByZ(randomz);
        var randomx = Random.Range(-xmax, xmax);
        return -(randomz * Vector3.forward) + randomx * Vector3.right;
    }

    public Vector3 MakeLocalTargetGlobal(Vector3 localTarget)
    {
        return transform.position + localTarget;
    }

    public bool IsVectorInCone(Vector3 position)
    {
        // A positive z means the point lies behind the cone. The bounds are strict, so at depth 3
        // an x offset of exactly 3 is outside.
        var z = transform.position.z - position.z;
        if (z < 0) return false;
        var xmax = GetXByZ(z);
        return position.x > (transform.position.x - xmax) &&
               position.x < (transform.position.x + xmax);
    }

    public void SetDefaultOffset(float timeToContinue)
    {
        LeanTween.value(gameObject, _offset, _defaultOffset, timeToContinue)
            .setOnUpdate(val => { _offset = val; });
    }

    public void SetRestart()
    {
        returnedFirst = false;
    }

    public void MakeOffsetForScreen()
    {
        _offset = _offset - Vector3.forward;
    }
}
