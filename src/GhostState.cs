using Assets;
using UnityEngine;

public abstract class GhostState : TaldavelMonoBehaviour
{
    // Motor of the ghost
    protected GhostMotor Motor;

    /// <summary>
    /// Velocity saved at pause so UnPause can restore it after the body was kinematic.
    /// </summary>
    private Vector3 tempVelocity;

    // Returns true if it's time to change the state
    public abstract bool TryToChangeState();

    // Abstract method that describes the ghost behaviour for that state
    public abstract void Move();

    // Links a motor to our state
    public void LoadMotor( GhostMotor motor )
    {
        Motor = motor;
    }

    /************* Variants of Init different states need particular data *************/
    public virtual void Init() { }
    public virtual void Init(Transform pr) { }
    public virtual void Init(int level, Transform pr, GhostsCone gc) { }
    public virtual void Init(GhostsCone gc, Transform pl) { }

    /// <summary>
    /// Does nothing for states without a motor; the busted state is never given one.
    /// </summary>
    public void Pause()
    {
		if (Motor!=null) 
		{
			Motor.enabled = false;
			Rigidbody rb = GetComponent<Rigidbody>();
			if (rb!=null)
			{
                tempVelocity = rb.velocity;
                // Kinematic freezes physics; velocity is stored first since it would not survive
                // the freeze.
                rb.isKinematic = true;
			}
		}
    }

    public void UnPause()
    {
        if (Motor != null)
        {
            Motor.enabled = true;
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb != null)
            {
				// Physics is re-enabled before the velocity is set, as a kinematic body ignores it,
				// so the body resumes its motion from before the pause.
                rb.isKinematic = false;
				rb.velocity = tempVelocity;
            }
        }
    }

    public virtual void SetFirst() {}
}
