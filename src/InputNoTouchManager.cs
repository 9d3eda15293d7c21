/*
 * Drives the same gesture states from the Fire1 button. Pressing starts InitGesture and stamps the
 * start time. Holding reports Pressed or Sliding by distance from the start. Releasing yields Tap
 * or Slide and the gesture's duration, and any other frame yields None.
 */
using UnityEngine;

public class InputNoTouchManager : InputInterface
{
	

	public InputNoTouchManager ()
	{
	}

	public override void Update()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			_lastInputPosition.x = 9999.0f;
			_lastInputPosition.y = 9999.0f;

			_initGesturePosition = GetCurrentPosition();
			_currentInputPosition = _initGesturePosition;
		
			_currentGesture = GestureType.InitGesture;
			_slidePositions.Clear();
			_slidePositions.Add(GetCurrentPosition());
			this._initGestureTime = Time.realtimeSinceStartup;
		}
		else if(Input.GetButton("Fire1"))
		{

			_lastInputPosition = _currentInputPosition;
			_currentInputPosition = GetCurrentPosition();

			_slidePositions.Add(GetCurrentPosition());
			
			_dist = Vector2.Distance(_initGesturePosition, _currentInputPosition);
			// This compares total distance from the start, so moving out and back returns the
			// state to Pressed.
			if(Vector2.Distance(_initGesturePosition, _currentInputPosition) > MAX_TAP_DISTANCE)
			{
				_currentGesture = GestureType.Sliding;
			}
			else
			{
				_currentGesture = GestureType.Pressed;
			}
		}
		else if(Input.GetButtonUp("Fire1"))
		{
			_endGestureTime = Time.realtimeSinceStartup;

			_totalGestureTime = _endGestureTime - _initGestureTime;

			// This uses the position from the last held frame, not the pointer at release.
			if(Vector2.Distance(_initGesturePosition, _currentInputPosition) > MAX_TAP_DISTANCE)
			{
				_currentGesture = GestureType.Slide;
				_tapPosition = NOT_INIT_POS;
			
				_lastInputPosition = GetCurrentPosition();
			}
			else
			{
		
		
				_currentGesture = GestureType.Tap;
				
				_tapPosition = GetCurrentPosition();
				_slidePositions.Clear();

			}
		}
		else
		{
			_currentGesture = GestureType.None;
		}
	}
}
