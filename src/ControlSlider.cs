/*
 * Slider handle that follows a drag vertically and springs back. A drag inside the handle area
 * sets the handle's local y to the pointer's local y in that area and keeps its x. While no finger
 * is down, Update moves the anchored position 20% of the remaining way back to its default each
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlSlider : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    Vector2 _defaultPos;
    RectTransform _transform;

    bool _fingerDown = false;

    [SerializeField]RectTransform _handleTransform;
    [SerializeField]RectTransform _handleAreaTransform;
    private void Awake()
    {
        _transform = GetComponent<RectTransform>();
        // The position set up in the scene becomes the rest point that Update eases back to.
        _defaultPos = _handleTransform.anchoredPosition;
    }

    private void Update()
    {
        if(!_fingerDown)
            _handleTransform.anchoredPosition = Vector2.Lerp(_handleTransform.anchoredPosition, _defaultPos, 0.2f);
    }

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        _fingerDown = true;
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        _fingerDown = false;
        if (eventData.position.y < _defaultPos.y - 2) {

        }
    }
    #endregion
    #region IDragHandler implementation
    public void OnDrag(PointerEventData eventData)
    {
        // A drag outside the area is ignored, so the handle stays where it last was until release.
        if (RectTransformUtility.RectangleContainsScreenPoint(_handleAreaTransform, eventData.position))
        {
            Vector2 local_position;
            // The press camera lets the screen point convert correctly for the canvas that
            // received the press.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_handleAreaTransform, eventData.position, eventData.pressEventCamera, out local_position);
            _handleTransform.localPosition = new Vector2(_handleTransform.localPosition.x, local_position.y);
        }
    }
    #endregion
}
