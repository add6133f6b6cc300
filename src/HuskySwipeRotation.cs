/*
 * Spins this object half a turn about the up axis over one second for each swipe reported by a
 * SwipeDetection on the same object: positive for left, negative for right.
 */
using UnityEngine;

public class HuskySwipeRotation : MonoBehaviour 
{
    private SwipeDetection _detection;

	void Start ()
	{
	    _detection = GetComponent<SwipeDetection>();
	    _detection.SwipedRight += OnSwipeRight;
	    _detection.SwipedLeft += OnSwipedLeft;
	}

    private void OnSwipedLeft()
    {
        LeanTween.rotateAround(gameObject, Vector3.up, 180, 1f);
    }

    private void OnSwipeRight()
    {
        LeanTween.rotateAround(gameObject, Vector3.up, -180, 1f);
    }

    private void OnDestroy()
    {
        _detection.SwipedRight -= OnSwipeRight;
        _detection.SwipedLeft -= OnSwipedLeft;
    }
}
