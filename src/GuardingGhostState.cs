/*
 * A ghost behaviour that wanders between random points near its starting depth until the player
 * comes close. Init must run first to record that depth and the player and to pick the first
 * point. Move then steers toward the current point and picks a new one on arrival or when a short
 * forward ray hits something. TryToChangeState reports true once the player is within
 * distanceToFollow.
 */
using UnityEngine;

public class GuardingGhostState : GhostState {
	#region Private fields

	private int currentPoint;
	private Transform playerRef;
	private Vector3 _currentTarget;
	private float _stableY;

	public LayerMask BlockLayerMask;
	private float remains;
	private float generatedZ;

	#endregion

	#region Public fields

	protected float distanceToFollow = 20f;
	private Vector3[] points = new Vector3[2];
	private float rotSmoothing = 0.05f;
	private int successCounter = 10;
	public float speed = 0.04f;
	public float cooldown = 0.5f;

	#endregion Public fields

	#region GhostState implementation

	public override void Init(Transform pr) {
		generatedZ = transform.position.z;
		playerRef = pr;
		GeneratePoint();
	}

	public override void Move() {
		if (Vector3.Distance (transform.position, _currentTarget) < 0.1f) {
			GeneratePoint ();
		}
		Vector3 direction = _currentTarget - transform.position;
		Quaternion toRotation = Quaternion.LookRotation (direction);
		transform.rotation = Quaternion.Lerp (transform.rotation, toRotation, rotSmoothing);
		transform.LookAt(_currentTarget);
		transform.Translate(Vector3.forward * speed);
		Debug.DrawRay (transform.position, transform.forward, Color.red, 1);
		// remains works as a cooldown, so an obstacle that stays in front of the ghost triggers a
		// new point at most once per cooldown seconds.
		if (Physics.Raycast (transform.position, transform.forward, 1f) && remains <= 0f) {
			remains = cooldown;
			GeneratePoint ();
		}
		remains -= Time.deltaTime;
	}

	private void GeneratePoint() {
		// Integer Random.Range excludes its maximum, so x falls in -10..9 and the z offset in
		// -5..4.
		var randomX = Random.Range(-10, 10);
		var randomZ = generatedZ + Random.Range(-5, 5);
		_currentTarget = new Vector3(randomX, _stableY, randomZ);

		// Each blocked line spends one try and recurses. After 10 blocked candidates in a row, the
		// call that finds the counter at zero destroys the ghost. A clear path refills the counter
		// to 10.
		if (successCounter > 0) {
			if(Physics.Linecast(transform.position, _currentTarget, BlockLayerMask)){
				--successCounter;
				GeneratePoint();
			}
			else{
				successCounter = 10;
			}
		}			 
		else {
			Destroy (gameObject);
		}
	}

	public override bool TryToChangeState() {
		var tryToChange = Vector3.Distance(transform.position, playerRef.position) < distanceToFollow;
		if(tryToChange)
			Motor.enabled = true;
		return tryToChange;
	}

	#endregion

}
