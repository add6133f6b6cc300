/*
 * Drives the player each frame. It turns keyboard, mouse or touch input and the Horizontal value
 * into a rotation, scales forward motion by the speed effector and a continue factor, and hands
 * both to PlayerMotor, which applies them in its physics step. Awake publishes the instance
 * through the static Player property. Head starts and game continues raise the continue factor,
 * tween it back to 1 through TweenContinue and blink the renderers. Start subscribes to
 * PlayerScore's GameEnded and GameContinued events, which stop and restart the motor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Effectors;
using UnityEngine;

[RequireComponent(typeof(PlayerMotor))]
public class PlayerController : MonoBehaviour {

    private static PlayerController thisController;
	private SoundInvoker _soundInvoker;
	public ParticleSystem _fireParticleSystem;

	private Collider _collider;
    
    //Cached data
    private Transform _myTransform;
    private PlayerMotor _motor;
    private ControlEffector _controlEffector;
    private SpeedEffector _speedEffector;
    public SpecialAbility _specialAbility;
    private Animator _animator;
	private PlayerScore _playerScore;
    private GhostsCone _ghostCone;
    private List<Renderer> _renderers;

    [SerializeField]
    private float ForwardSpeed = 1;
    [SerializeField]
    private float TurnSpeed = 1;

	private float _continueFactor = 1;
	[SerializeField]
    private float TimeToContinue = 2;
	private bool headstart = false;
    public static PlayerController Player {
        get { return thisController; }
    }
	public static Transform PlayerTransform {
		// _myTransform is assigned in Start, so this is only usable after the player's Start has
		// run.
		get { return thisController._myTransform; }
	}
    public float Horizontal { get; set; }
    public bool Started { get; set; }

    private void Awake()
    {
        _renderers = GetComponentsInChildren<Renderer>().ToList();
		_collider = GetComponentInChildren<Collider> ();
        // Set in Awake so that other scripts can reach Player from their own Start.
        thisController = this;
		_soundInvoker = GetComponent<SoundInvoker>();
    }

    private void Start() {
        Horizontal = 0;
        _motor = GetComponent<PlayerMotor>();
        _myTransform = GetComponent<Transform>();
        _controlEffector = GetComponentInChildren<ControlEffector>();
        _speedEffector = GetComponentInChildren<SpeedEffector>();
        _ghostCone = GameObject.Find("GhostsCone").GetComponent<GhostsCone>();
        _animator = GetComponentInChildren<Animator>();
		_playerScore = GetComponent<PlayerScore> ();
		_playerScore.GameEnded += OnGameEnded;
		_playerScore.GameContinued += OnGameContinued;
        Started = true;
    }

	public void UseHeadStart(){
		PlayerScore.ThisPlayerScore.RunAudioManager.MuteAll ();
		_soundInvoker.PlaySound ();
		print ("HEADSTART JEDE!");
		_motor.enabled = true;
		// Forward speed is multiplied by 12. After a 3 s delay the tween eases it back to 1 over 1
		// s, ending at 4 s just as DisableHeadStart runs. TweenContinue sets the animator speed to
		// the same value.
		_continueFactor = 12f;
		// The collider stays off through the head start and the following 2 s blink, until
		// EnableRenderers turns it back on.
		_collider.enabled = false;
		LeanTween.value (gameObject, TweenContinue, _continueFactor, 1f, 1f).delay = 3f;
        _ghostCone.SetDefaultOffset(TimeToContinue);
		_playerScore.MakeMeImmortal ();
		headstart = true;
		Invoke ("DisableHeadStart", 4);
		_fireParticleSystem.Play ();
		_animator.SetBool ("flying", true);
	}

	void DisableHeadStart()
	{
		PlayerScore.ThisPlayerScore.RunAudioManager.PlayAll ();
		headstart = false;
		_fireParticleSystem.Stop ();
		StartCoroutine(Blink(2f));
		_animator.SetBool ("flying", false);
		_animator.speed = 1;
	}

	private void OnGameEnded()
	{
		_motor.enabled = false;
		_animator.speed = 0;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}
	private void OnGameContinued()
	{
		_motor.enabled = true;
		// A continue starts at 1.5 times speed and tweens back to 1 over TimeToContinue seconds, 2
		// by default.
		_continueFactor = 1.5f;
		_animator.speed = 2.25f;
		LeanTween.value (gameObject, TweenContinue, _continueFactor, 1f, TimeToContinue);
        _ghostCone.SetDefaultOffset(TimeToContinue);
        StartCoroutine (Blink (2f));
	}

    private IEnumerator Blink(float time) {
		// With time 2 the loop runs 10 times and toggles every renderer each 0.2 scaled seconds.
		// That is an even count, so they end as they began, and EnableRenderers then forces all of
		// them on.
		for (var i = 0; i < time/0.2f; ++i) {
            _renderers.ForEach(x => x.enabled = !x.enabled);
            yield return new WaitForSeconds(0.2f);
        }
        EnableRenderers();
    }

    private void EnableRenderers()
    {
        StopCoroutine("Blink");
        _renderers.ForEach(x => x.enabled = true);
        _collider.enabled = true;
    }

    private void TweenContinue(float obj)
	{
		_continueFactor = obj;
		_animator.speed = obj;
	}

    private void Update()
    {
        var newRotation = new Vector3();
        if (Application.isMobilePlatform) {
            if (Input.touchCount > 0) {
                // On mobile, turning happens only while a touch is held, using the Horizontal
                // value set by the move buttons.
                newRotation = Horizontal*_myTransform.up*TurnSpeed;
            }
        }
        else {
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) {
                newRotation = -1*_myTransform.up*TurnSpeed;
            }
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) {
                newRotation = 1*_myTransform.up*TurnSpeed;
            }
            // Checked last, so holding the mouse button overrides any key direction with
            // Horizontal.
            if (Input.GetMouseButton(0)) {
                newRotation = Horizontal*_myTransform.up*TurnSpeed;
            }
        }
        var toMove = ForwardSpeed*_myTransform.forward;
        // For example, ForwardSpeed 1, effector speed 1 and a continue factor of 12 give a
        // velocity of 12 along forward.
        _motor.ApplyMove(toMove*_speedEffector.Speed * _continueFactor);
        // Steering is reversed while the control effector reports IsSwitched.
        _motor.ApplyRotation(newRotation*(_controlEffector.IsSwitched ? -1 : 1));
        _motor.ApplyBoundaries();
    }

    public void DoSpecial() {
        _specialAbility.DoSpecial();
    }

   
}
