/*
 * Runs one ghost through four behaviour states in a fixed order, moving to the next whenever the
 * current state reports it should change. Start creates the states on the same object and wires
 * them to the motor, the player transform and the cone. Update passes a shared static pause flag
 * on to the current state, moves that state while unpaused, and keeps the motor within its
 * boundaries except in the disappear state.
 */
using System.Security.Permissions;
using Assets;
using UnityEngine;


public class Ghost : MonoBehaviour
{

	#region Vars
	private Assets.GhostMotor _motor;
	private GhostsCone gc;
    private int currentState;
    
    [Header("GuardState")]
	public Vector2 minMaxX;
	public Vector2 minMaxZ;
    private SoundInvoker soundInvoker;
	public GhostState[] states = new GhostState[4];

	private static bool paused;

    public static Ghost firstBusted;
    private Ghost fbust;
    private bool iKnowBoutPause;
    
    public static int counter = 0;
    #endregion
    
    

    #region Methods

    private void Start()
    {
        soundInvoker = GetComponent<SoundInvoker>();
        paused = false;
        // The counter is static and is not reset here, so ghosts are named Ghost1, Ghost2 and so
        // on in the order they start.
        counter++;
        name = "Ghost" + counter;
        gc = GameObject.Find("GhostsCone").GetComponent<GhostsCone>();
		_motor = GetComponent<Assets.GhostMotor>();
        _motor.enabled = true;

		// The array index is the state order, because Update only ever adds one to currentState:
		// guarding, then aggro, then busted, then disappear.
		states[0] = gameObject.AddComponent<GuardingGhostState>();
		states[0].LoadMotor(_motor);
		states[0].Init(PlayerController.PlayerTransform);
        
        states[1] = gameObject.AddComponent<AggroGhostState>();
		states[1].LoadMotor(_motor);
		states[1].Init(2, PlayerController.PlayerTransform, gc);

		// The busted state gets no motor, so its Pause and UnPause do nothing.
		states[2] = gameObject.AddComponent<BustedGhostState>();
		states[2].Init(gc, PlayerController.PlayerTransform);
        
        states[3] = gameObject.AddComponent<DisappearGhostState>();
		states[3].LoadMotor(_motor);
	    states[3].Init(PlayerController.PlayerTransform);
    }

    private void OnEnable()
    {
	    if (_motor != null)
	    {
	    	_motor.enabled = true;
	    }
	    // Each re-enable restarts at guarding; on the first enable _motor is still null because
	    // Start has not run yet.
	    currentState = 0;
    }

    private void Update ()
	{
		if (paused)
		{
			// The flag makes the state receive Pause only once per pause, and the branch below
			// sends UnPause once and clears it.
			if (!iKnowBoutPause)
			{
				iKnowBoutPause = true;
				states[currentState].Pause();
				return;
            }
		}
		else
		{
            if (iKnowBoutPause)
            {
				states[currentState].UnPause();
                iKnowBoutPause = false;
            }
			states[currentState].Move();
			if (states[currentState].TryToChangeState())
			{
                currentState++;

                // Because firstBusted is static, only the first ghost to reach busted while it is
                // null gets SetFirst.
                if (firstBusted == null && currentState == 2)
                {
                    firstBusted = this;
                    fbust = this;
                    states[currentState].SetFirst();
                }
			}	
		}

        if (currentState != 3)
        {
        	_motor.ApplyBoundaries();
        }
    }

    public static void Pause()
    {
	    paused = true;
    }

    public static void UnPause()
    {
	    paused = false;
    }
	public void Caught ()
	{
		soundInvoker.PlaySound();
	}
	
	public void Disappear()
	{
		// Jumps straight to the disappear state without asking the current state, which also stops
		// boundary clamping.
		currentState = 3;
	}
	#endregion
	
	
	
}
