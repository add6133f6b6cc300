/*
 * Mouse input for non-mobile platforms; on mobile the component removes itself before base Start
 * runs. During the first timeToTurn (0.1 s) of a press, dragging down more than one unit calls
 * DoSpecial. After that, the screen half under the cursor sets Horizontal. Releasing the button
 * resets Horizontal to 0.
 */
using UnityEngine;

public class ClickControls : Controls
{

    protected override void Start()
    {
        if(Application.isMobilePlatform)
        {
            Destroy(this);
            return;
        }
        base.Start();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            tapStart = Input.mousePosition;
            remainingTime = timeToTurn;
            pointerDown = true;
        }

        if (pointerDown)
        {
            remainingTime -= Time.deltaTime;
            if(remainingTime > 0)
            {
                if (!IsPointerStationary(Input.mousePosition))
                {
                    if (Move(Input.mousePosition) > 1)
                    {
                    }
                    else if (Move(Input.mousePosition) < -1)
                    {

                        _pController.DoSpecial();
                    }
                }
            }
            else
                _pController.Horizontal = Input.mousePosition.x < Screen.width / 2 ? -1 : 1;
        }

        if (Input.GetMouseButtonUp(0))
        {
            tapStart = Vector2.zero;
            remainingTime = 0f;
            pointerDown = false;
            _pController.Horizontal = 0;
        }
    }
}
