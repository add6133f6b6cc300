/*
 * Keeps this object at a fixed offset from ObjectToFollow and at a fixed rotation, both captured
 * in Awake. GetCloser tweens the offset and the rotation over half a second.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

    [SerializeField]protected Transform ObjectToFollow;

    protected Transform _transform;
    protected Vector3 _offset;
    protected Vector3 _defaultOffset;

    private Vector3 _rotationOffset;

    [SerializeField]protected float Smoothnes = 0.2f;

    protected virtual void Awake()
    {
        _transform = GetComponent<Transform>();
        // The offset comes from the scene placement, so the spacing set up in the scene is kept.
        _offset = _transform.position - ObjectToFollow.position;
        _defaultOffset = _offset;
        _rotationOffset = _transform.rotation.eulerAngles;
    }

    protected virtual void Update()
    {
        // The rotation is reapplied every frame, which is what lets the rotation tween show.
        _transform.rotation = Quaternion.Euler(_rotationOffset);
        _transform.position = ObjectToFollow.position + _offset;
    }

    public virtual void GetCloser(float plusOffset)
    {
        plusOffset *= 0.1f;
        // Example: GetCloser(10) scales to 1. It lowers the offset's z and y by 1 and the x
        // rotation by 2 degrees.
        LeanTween.value(gameObject, ChangeOffset, _offset, _offset - Vector3.forward * plusOffset - Vector3.up * plusOffset, 0.5f);
        LeanTween.value(gameObject, ChangeRotationOffset, _rotationOffset, _rotationOffset - Vector3.right * plusOffset * 2, 0.5f);
    }

    public virtual void GetCloserContinuously(float amount)
    {
    }

    protected void ChangeOffset(Vector3 offset)
    {
        _offset = offset;   
    }

    protected void ChangeRotationOffset(Vector3 offset)
    {
        _rotationOffset = offset;
    }
}
