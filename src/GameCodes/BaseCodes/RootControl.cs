/*
 * Owns the focus cycle and the active screen. Update turns the pointer into viewport coordinates,
 * buttons set m_current in their own Update, and LateUpdate moves m_focus or fires a release
 * before clearing m_current. changeScreen swaps the whole screen object for a new one.
 */
using UnityEngine;

public class RootControl : MonoBehaviour
{
	public static BaseControl 	m_current = null;
	public static BaseControl 	m_focus;
	public static Vector2		mousePosition = Vector2.zero;
	
	public static GameObject 		m_currentObject;    
	public static MonoBehaviour 	m_currentScreen;
	private void Awake()
	{
		m_currentObject = new GameObject();
		m_currentScreen = null;
	}
	
	private void Start()
	{
		if(SoundManager.GetSoundState()){
            SoundManager.PlayMelody();
        }else{
            SoundManager.StopMelody();
        }
	}
	
	private void Update()
	{
		// Viewport coordinates from 0 to 1 are the space that ButtonControl rects are tested in.
		Vector3 viewportPoint = Camera.main.ScreenToViewportPoint(InputInterface.instance.GetCurrentPosition());
		mousePosition = new Vector2(viewportPoint.x,viewportPoint.y);
	}
	
	private void LateUpdate()
	{
		// Focus only moves during pressed, started or sliding gestures. The release branch runs
		// only when m_current equals m_focus, so a release fires on the focused control only while
		// the pointer is still over it.
		if(m_current != m_focus)
		{
			if(	(InputInterface.instance.GetGestureType() == InputInterface.GestureType.Pressed) ||
				(InputInterface.instance.GetGestureType() == InputInterface.GestureType.InitGesture) ||
				(InputInterface.instance.GetGestureType() == InputInterface.GestureType.Sliding))
			{
				if(m_focus != null) m_focus.OnRollOut();
				
				m_focus = m_current;
				 
				if(m_focus != null) m_focus.OnRollOver();
			}
		}
		else if(	(InputInterface.instance.GetGestureType() == InputInterface.GestureType.Released) ||
					(InputInterface.instance.GetGestureType() == InputInterface.GestureType.Slide) ||
					(InputInterface.instance.GetGestureType() == InputInterface.GestureType.Tap))
		{
			if(m_focus != null) m_focus.OnRelease();
			
			m_focus = null;
		}
		
		
		
		// Cleared every frame, so a control has to register again each frame to stay current.
		m_current = null;
	}
	
	public static void removeScreen()
	{
		Destroy(m_currentObject);
		m_currentObject = null;
	}
	
	
	public static void changeScreen(string _name)
	{
        Debug.Log("CHANGE SCREEN: " + _name);
        if(m_currentObject != null) Destroy(m_currentObject);
		
		m_currentObject = new GameObject();
		// Adds the component by type name, so _name must be a component class; it is also used as
		// the object's name.
		m_currentScreen = m_currentObject.AddComponent(_name) as MonoBehaviour;
		m_currentScreen.name = _name;
	}
}
