/*
 * Turns the first touch of each frame into a gesture state kept in the inherited InputInterface
 * fields. A Began touch starts InitGesture and records its finger. Later Moved and Ended or
 * Canceled events count only for that finger and finish as Tap or Slide. With no touches the state
 * returns to None.
 */
using UnityEngine;

public class InputTouchManager : InputInterface
{
	
	private int _fingerId;

	public InputTouchManager ()
	{
		// Holds this value until the first Began, so Moved and Ended events are ignored before any
		// gesture starts.
		this._fingerId = -99;
	}

	public override void Update()
	{
		if(Input.touchCount == 0)
		{
			this._currentGesture = GestureType.None;
			return;
		}


		Touch touch = Input.touches [0];
		
		Debug.Log("PHASE: "+ touch.phase);
		if(touch.phase == TouchPhase.Began)
		{

			this._currentGesture = GestureType.InitGesture;

			Debug.Log("INICIA TOUCH EN: "+ touch.position);
			this._fingerId = touch.fingerId;


			_initGesturePosition = touch.position;
			_lastInputPosition = touch.position;
			_currentInputPosition = touch.position;

			this._slidePositions.Clear();
			this._slidePositions.Add(touch.position);
		}
		else if(touch.phase == TouchPhase.Moved)
		{
			if(this._fingerId == touch.fingerId)
			{
				_lastInputPosition = _currentInputPosition;

				_currentInputPosition = touch.position;

				this._slidePositions.Add(touch.position);
				
				
				Debug.Log("TAP DISTANCE: "+Vector2.Distance(_lastInputPosition, _currentInputPosition));
				// This measures the step since the previous Moved frame, not the total distance
				// from where the gesture began.
				if(Vector2.Distance(_lastInputPosition, _currentInputPosition) > MAX_TAP_DISTANCE)
				{
					this._currentGesture = GestureType.Slide;
				}
			}
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			if(this._fingerId == touch.fingerId)
			{
				Debug.Log("TAP DISTANCE: "+Vector2.Distance(_lastInputPosition, _currentInputPosition));
				
				if(Vector2.Distance(_initGesturePosition, _currentInputPosition) > MAX_TAP_DISTANCE)
				{
					this._currentGesture = GestureType.Slide;
					this._tapPosition = NOT_INIT_POS;
				}
				else
				{
					this._currentGesture = GestureType.Tap;
					this._tapPosition = touch.position;
					this._slidePositions.Clear();
				}
			}
		}
	}
}
