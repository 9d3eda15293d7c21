using UnityEngine;

public class TouchManager : MonoBehaviour
{
	private InputInterface m_touchManager;
	
	public TouchManager ()
	{
	}
	
	public void Init()
	{
		Debug.Log("SI TOUCH");
		m_touchManager = new InputNoTouchManager();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_touchManager.Update();
	}
	
	public InputInterface GetTouchManager()
	{
		return m_touchManager;
	}
}
