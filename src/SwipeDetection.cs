using UnityEngine;

/// <summary>
/// Raises SwipedLeft or SwipedRight when a press, by mouse or finger, is released far enough to the
/// side of where it began.
/// </summary>
public class SwipeDetection : MonoBehaviour
{
    public float MinSwipeDistance = 100f;

    public event System.Action SwipedLeft;
    public event System.Action SwipedRight;

    private Vector2 _start;
    private bool _pressed;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
                Press(touch.position);
            else if (touch.phase == TouchPhase.Ended)
                Release(touch.position);
        }
        else if (Input.GetMouseButtonDown(0))
            Press(Input.mousePosition);
        else if (Input.GetMouseButtonUp(0))
            Release(Input.mousePosition);
    }

    private void Press(Vector2 position)
    {
        _start = position;
        _pressed = true;
    }

    private void Release(Vector2 position)
    {
        if (!_pressed)
            return;
        _pressed = false;
        Vector2 move = position - _start;
        // Only a mostly sideways move of at least MinSwipeDistance pixels counts.
        if (Mathf.Abs(move.x) < MinSwipeDistance || Mathf.Abs(move.x) < Mathf.Abs(move.y))
            return;
        if (move.x < 0)
            SwipedLeft?.Invoke();
        else
            SwipedRight?.Invoke();
    }
}
