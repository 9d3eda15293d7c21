/*
 * Holds the current gesture state and the touch or mouse position, and answers queries about them.
 * The base Update is empty, so the protected fields keep their constructor values unless a
 * subclass overrides Update to write them. The getters only read those fields, except the position
 * methods, which read Input directly. Each new object replaces the static instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class InputInterface 
{

	public enum GestureType { None, Tap, Slide, Pressed, Sliding, InitGesture, Released };

	public struct SlideInfo { public Vector2 initSlide; public Vector2 endSlide;  public float time;}
	protected GestureType _currentGesture = GestureType.None;
	protected GestureType _lastGesture = GestureType.None;
	protected GestureType _lastGestureCompleted = GestureType.None;

	protected Vector2 _tapPosition;
	protected Vector2 _curPosition;
	protected float _dist;
	public static InputInterface instance{ get; private set;}

	public float MAX_TAP_DISTANCE = 30.0f;
	/// <summary>
	/// Marker for a position not yet set; GetSlideInfo also returns it when no slide is in
	/// progress.
	/// </summary>
	public Vector2 NOT_INIT_POS = new Vector2(-9999f, -9999f);

	protected Vector2 _lastInputPosition;
	protected Vector2 _currentInputPosition;

	protected Vector2 _initGesturePosition;
	protected List<Vector2> _slidePositions = new List<Vector2>();
	protected float _initGestureTime;
	protected float _endGestureTime;
	protected float _totalGestureTime;

	public InputInterface ()
	{
		instance = this;
		//init default values ------------------------------
		this._currentGesture = GestureType.None;
		this._lastGesture = GestureType.None;
		this._lastGestureCompleted = GestureType.None;

		this._lastInputPosition = NOT_INIT_POS;

		this._tapPosition = NOT_INIT_POS;

		this._currentInputPosition = NOT_INIT_POS;
	}

	public GestureType GetGestureType()
	{
		return this._currentGesture;	
	}

	/// <summary>
	/// Returns the list itself, not a copy, so callers see later changes and can make their own.
	/// </summary>
	public List<Vector2> GetSlidePositions()
	{
		return this._slidePositions;
	}
	public Vector2 GetTapPosition()
	{
		return _tapPosition;
	}

	public float GetTotalGestureTime()
	{
		return _totalGestureTime;
	}


	public virtual void Update()
	{
		
	}


	public Vector2 GetCurrentPosition()
	{
		// In the editor the mouse stands in for touch. On a device the first touch is used, or
		// zero when there is none.
		if(Application.isEditor)
		{
			_curPosition = Input.mousePosition;
		}
		else
		{
			if (Input.touchCount > 0)
			{
				_curPosition = Input.GetTouch (0).position; 

			}
			else
			{
				_curPosition = Vector2.zero;
			}
		}

		return _curPosition;
	}

	public SlideInfo GetSlideInfo()
	{
		SlideInfo info;

		// Outside Slide or Sliding, both points are NOT_INIT_POS and the time is -1.
		if(_currentGesture == GestureType.Slide || _currentGesture == GestureType.Sliding)
		{
			info.initSlide = this._initGesturePosition;
			info.endSlide = _lastInputPosition;
			info.time = _totalGestureTime;

		}
		else
		{
			info.initSlide = NOT_INIT_POS;
			info.endSlide = NOT_INIT_POS;
			info.time = -1.0f;
		}
		return info;

	}

	public Vector2 GetCurrentScreenPosition()
	{
		Vector2 curPos = GetCurrentPosition();

		// Shifts y down by the screen height: y 100 on an 800-pixel screen becomes -700.
		curPos.y -= Screen.height;

		return curPos;
	}
}
