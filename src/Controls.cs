/*
 * Base for input schemes. Start finds the PlayerController on the object tagged Player, and
 * subclasses track the press start, time left and pointer state. IsPointerStationary means
 * vertical drift under 0.1. Move returns the signed vertical drift.
 */
using UnityEngine;

public abstract class Controls : MonoBehaviour
{

    public bool Blocked { get; set; }

    protected Vector2 tapStart;
    protected float remainingTime;
    protected bool pointerDown;
    protected PlayerController _pController;
    protected float timeToTurn = 0.1f; 

    protected virtual void Start()
    {
        _pController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        Blocked = false;
    }

    protected bool IsPointerStationary(Vector2 currPos)
    {
        return Mathf.Abs(currPos.y - tapStart.y) < 0.1f;
    }

    protected float Move(Vector2 currPos)
    {
        return currPos.y - tapStart.y;
    }

    public void RenewBattery()
    {
    }
}
