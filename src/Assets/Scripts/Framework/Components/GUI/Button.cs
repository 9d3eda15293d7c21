/*
 * Turns a GuiElement into a tappable control whose hit box is the main texture's pixel inset,
 * copied at init and shifted by the texture's viewport position times the screen size. CheckInput
 * takes one touch point and gesture per call and keeps a two-state machine: a press inside arms
 * it, a tap inside while armed fires ButtonUsed and returns true, and leaving or sliding disarms
 * it. Subclasses react through the virtual hooks, which do nothing here except ButtonUsed calling
 * ButtonReleased.
 */
using UnityEngine;

/// <summary>
/// Base class of the clickable elements of the menus (BaseMenu)
/// </summary>
public class Button : GuiElement
{
	public enum ButtonType
	{
		PressedButton,
		FloatingButton,
		TwoStatesImage,
		TwoStates,
		Flattened,
		FlattenedTwoStates
	}

	public enum ButtonState
	{
		Iddle,
		Pressed
	}

	protected ButtonState m_buttonState = ButtonState.Iddle;
	protected bool m_used = false;
	protected GameObject m_secondTextureObj;

	private Rect m_bounds;

	#region Interface methods
	public void Init(Vector2 position, string action, string imageTexture, string secondaryTexture, ButtonType type)
	{
		InitOneImage(position, action, imageTexture);

		if (secondaryTexture != null && secondaryTexture != string.Empty)
		{
			m_secondTextureObj = new GameObject();
			m_secondTextureObj.name = "SecondTexture";
			GUITexture second = m_secondTextureObj.AddComponent<GUITexture>();
			second.texture = TextureLibrary.GetTexture(secondaryTexture);
			m_secondTextureObj.transform.parent = gameObject.transform;
			m_secondTextureObj.transform.localPosition = Vector3.zero;

			float ratio = Screen.height / Blackboard.BaseScreenRes.y;
			// Centred horizontally on the button and scaled by screen height over base height. For
			// example, a ratio of 0.75 on a 100x40 texture gives an inset of (-37.5, 0, 75, 30).
			second.pixelInset = new Rect(- second.texture.width * ratio * 0.5f, 0, second.texture.width * ratio, second.texture.height * ratio);
		}
	}


	public void InitOneImage(Vector2 position, string action, string imageTexture)
	{
		m_action = action;
		base.Init(position, action, imageTexture);
		m_bounds = m_mainTextureObj.GetComponent<GUITexture>().pixelInset;
		m_buttonState = ButtonState.Iddle;
	}


	/// <summary>
	/// Touched when the finger goes down inside, released when it leaves or slides, used on a tap inside (true on that frame only)
	/// </summary>
	public bool CheckInput(Vector2 touchPoint, InputInterface.GestureType gesture)
	{
		bool inside = gameObject.active && IsInside(touchPoint);

		if (m_buttonState == ButtonState.Iddle)
		{
			if (inside && (gesture == InputInterface.GestureType.InitGesture || gesture == InputInterface.GestureType.Pressed))
			{
				m_buttonState = ButtonState.Pressed;
				ButtonTouched();
			}
			// An idle button never returns true, so a Tap must be preceded by an InitGesture or
			// Pressed inside on an earlier call.
			return false;
		}

		if (inside && gesture == InputInterface.GestureType.Tap)
		{
			m_buttonState = ButtonState.Iddle;
			ButtonUsed();
			return true;
		}

		// A repeated Pressed inside keeps the button armed.
		if (!inside || gesture == InputInterface.GestureType.Sliding || gesture == InputInterface.GestureType.Slide || gesture == InputInterface.GestureType.None)
		{
			m_buttonState = ButtonState.Iddle;
			ButtonReleased();
		}
		return false;
	}


	public string GetAction()
	{
		return m_action;
	}


	public virtual void ButtonTouched()
	{
	}


	public virtual void ButtonReleased()
	{
	}


	public virtual void ButtonUsed()
	{
		ButtonReleased();
	}


	public virtual void SetActive()
	{
		gameObject.SetActiveRecursively(true);
	}


	public virtual void SetInactive()
	{
		gameObject.SetActiveRecursively(false);
	}
	#endregion


	/// <summary>
	/// Example: a texture at (0.5, 0.5) on a 640x960 screen with inset (-50, -20, 100, 40) accepts
	/// x from 270 to 370 and y from 460 to 500, edges included.
	/// </summary>
	private bool IsInside(Vector2 point)
	{
		Vector3 pos = m_mainTextureObj.transform.position;
		float x = pos.x * Screen.width + m_bounds.x;
		float y = pos.y * Screen.height + m_bounds.y;

		return point.x >= x && point.x <= x + m_bounds.width && point.y >= y && point.y <= y + m_bounds.height;
	}
}
