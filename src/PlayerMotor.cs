/*
 * Applies the move and rotation values that PlayerController sets each frame. FixedUpdate moves
 * the transform, damps the rotation input, then turns the rigidbody with its yaw clamped to
 * ±_maxAngle degrees, easing back toward no rotation when the input is zero. ApplyBoundaries keeps
 * x within ±9.86.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour {

    protected Vector3 MoveVelocity;
    protected Vector3 RotationVelocity;
    [SerializeField]
    protected float _maxAngle = 0.1f;
    [SerializeField]
    [Range(0.01f, 0.1f)]
    protected float returningFactor = 0.1f;

    protected Rigidbody _rigid;
    protected Vector3 _defaultRotation = Vector3.zero;

    protected void Start() {
        _rigid = GetComponent<Rigidbody>();
        _defaultRotation = _rigid.rotation.eulerAngles;
    }

    protected void FixedUpdate() {
        PerformMove();
        // Damping runs before rotation, so each step turns by half of the value last passed to
        // ApplyRotation.
        PerformRotationDumping();
        PerformRotation();
    }

    protected void PerformRotationDumping() {
        // Halves the rotation input each step, so turning fades unless Update keeps applying it.
        RotationVelocity = Vector3.Slerp(RotationVelocity, Vector3.zero, 0.5f);
    }

    protected void PerformMove() {
        // Lerp at 0.99 covers 99% of the step, so a velocity of 10 with a 0.02 s fixed step moves
        // 0.198 units.
        transform.position = Vector3.Lerp(transform.position,
            transform.position + MoveVelocity*Time.fixedDeltaTime, 0.99f);
    }

    protected virtual void PerformRotation() {
		if (RotationVelocity != Vector3.zero) {
			var finalRotation = (_rigid.rotation * Quaternion.Euler (RotationVelocity)).eulerAngles;
			// eulerAngles gives y in 0..360, so turns near 360 are shifted negative before
			// clamping, e.g. 359.95 becomes -0.05. With _maxAngle 0.1, a y of 0.3 becomes 0.1.
			if (finalRotation.y > 100) {
				finalRotation.y -= 360;
			}
			finalRotation.y = Mathf.Clamp (finalRotation.y, -_maxAngle, _maxAngle);
			_rigid.MoveRotation (Quaternion.Euler (finalRotation));
        }
        else {
            // With no input, the rotation moves returningFactor of the way toward identity each
            // step, 10% by default.
            _rigid.MoveRotation(Quaternion.Lerp(_rigid.rotation, Quaternion.identity, returningFactor));
        }
    }

    public void ApplyMove(Vector3 vel) {
        MoveVelocity = vel;
    }

    public virtual void ApplyRotation(Vector3 rot) {
        RotationVelocity = rot;
    }

    protected void OnDestroy()
    {
        Destroy(_rigid);
    }

    public void DisableRigidbody()
    {
        _rigid.isKinematic = true;
    }

    public void EnableRigidbody()
    {
        _rigid.isKinematic = false;
    }

    public void SetDefaultRotation()
    {
        RotationVelocity = Vector3.zero;
        _rigid.rotation = Quaternion.identity;
    }

    public void ApplyBoundaries()
    {
        var newPos = transform.position;
        // For example, an x of 10.2 is set back to 9.86.
        if (newPos.x < -9.86f)
            newPos.x = -9.86f;
        if (newPos.x > 9.86f)
            newPos.x = 9.86f;
        transform.position = newPos;
    }
}
