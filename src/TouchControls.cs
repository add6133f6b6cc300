/*
 * Touch input for mobile platforms, reading only the first touch. Holding and moving a finger
 * after timeToTurn steers left or right, depending on which half of the screen it is on. A release
 * whose Move value is below -5 fires the special ability, and any release or cancel clears the
 * steering. On other platforms the component removes itself.
 */
using UnityEngine;

public class TouchControls : Controls 
{
	protected override void Start()
	{
		if (!Application.isMobilePlatform)
		{
			Destroy(this);
			return;
		}
		timeToTurn = 0.03f;
		base.Start();
	}

	private void Update()
	{
		if (Input.touches.Length > 0)
		{
			Touch tap = Input.touches[0];
			if (tap.phase == TouchPhase.Began) //initial tap
			{
				tapStart = tap.rawPosition;
				// The turn delay restarts with every new touch.
				remainingTime = timeToTurn;
				pointerDown = true;
			}

			if (pointerDown)
			{
				//if changed horizontal direction for time, turn player
				if (tap.phase == TouchPhase.Moved && remainingTime < 0.0f)
				{
					// Compared with half the width in integers; for example, on a 1080-wide screen
					// an x below 540 steers left.
					_pController.Horizontal = (tap.position.x < Screen.width / 2) ? -1 : 1;
				}

				//if swip down, use special ability
				if (tap.phase == TouchPhase.Ended)
				{
					if (Move(tap.position) > 5.0f)
					{
					}
					else if (Move(tap.position) < -5.0f)
					{
						_pController.DoSpecial();
					}

				}
				// Counts down only while a touch is held, so steering starts 0.03 s after the
				// touch begins.
				remainingTime -= Time.deltaTime;
			}

			if (tap.phase == TouchPhase.Canceled || tap.phase == TouchPhase.Ended)
			{
				tapStart = Vector2.zero;
				remainingTime = timeToTurn;
				pointerDown = false;
				_pController.Horizontal = 0;
			}
		}
	}
}
