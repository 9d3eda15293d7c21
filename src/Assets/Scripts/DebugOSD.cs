/*
 * Draws debug text on screen with immediate-mode GUI: short-lived messages in one panel and live
 * values from subscribed callbacks in another. Instance finds an existing component or creates a
 * persistent one, and because the message list and subscriber table are static, every instance
 * shares them. Update ages messages and drops expired ones. OnGUI redraws both panels on each GUI
 * pass and calls every subscriber to get its current text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// En escena una instancia colgada en BootStrap
/// La idea llamar a AddMessage(string) y pintamos el mensaje en  pantalla a un tiempo X.
/// Por el momento mensajes simples de texto
/// Funcionalidad de subscripción, nos subscribimos a un método y le hacemos un toString y lo metemos en un mensaje.
/// </summary>
public class DebugOSD :MonoBehaviour
{

    private static DebugOSD m_instance = null;
    /// <summary>
    /// Looks for an instance in the scene first and creates one, kept across scene loads, only when
    /// none exists.
    /// </summary>
    public static DebugOSD Instance {
        get {
            if (!m_instance) m_instance = (DebugOSD)FindObjectOfType(typeof(DebugOSD));
            if (!m_instance) {
                m_instance = new GameObject("DEBUGOSD").AddComponent<DebugOSD> ();
                DontDestroyOnLoad (m_instance);
            } 
            return m_instance;
        } 
    }
    public struct TempMessage
    {
        public string message;
        public float lifeTime;

        public TempMessage(string msg, float time)
        {
            message = msg;
            lifeTime = time;
        }
    }
    /// <summary>
    /// Slider values that set the top-left corner of each panel; dragging the sliders at runtime
    /// moves the panel.
    /// </summary>
    public float m_horSliderTempMsg = 0.0f;
    public float m_vertSliderTempMsg = 0.0f;


    public float m_vertSliderSusc = 0.0f;
    public float m_horSliderSusc = Screen.width*0.85f;

    private delegate string GenericSuscriptor<T>(T t);
    private static Dictionary<string, System.Func<string> > m_subscriptors = new Dictionary<string, System.Func<string> >();
    private static List<TempMessage> m_tempMessages = new List<TempMessage>();

    void Start()
    {
    }
    /// <summary>
    /// The time is in seconds and is reduced by frame time in Update.
    /// </summary>
    public void AddMessage(string aux, float time)
    {
        m_tempMessages.Add(new TempMessage(aux, time));
    }
    /// <summary>
    /// Dictionary.Add throws if the name is already subscribed, so call UnSubscribe first to
    /// replace a callback.
    /// </summary>
    public void Subscribe(string name, System.Func<string> func)
    {
        m_subscriptors.Add(name, func);
    }
    public void UnSubscribe(string name)
    {
        if(m_subscriptors.ContainsKey(name))
	        m_subscriptors.Remove(name);
    }
	void Update()
	{
		for(int i=0; i<m_tempMessages.Count; i++)
		{
			TempMessage message = m_tempMessages[i];
			message.lifeTime-=Time.deltaTime;
			if(message.lifeTime<=0)
			{
				// Stepping i back keeps the element that slides into this index from being
				// skipped.
				m_tempMessages.RemoveAt(i);
				i--;
			}
			else
			{
				// TempMessage is a struct, so the reduced lifetime has to be written back into the
				// list.
				m_tempMessages[i]=message;
			}
		}
	}
    void OnGUI()
    {
		if(m_tempMessages.Count>0)
		{
			m_horSliderTempMsg= GUI.HorizontalSlider(new Rect(0,0,200,20), m_horSliderTempMsg,0,Screen.width);
			m_vertSliderTempMsg= GUI.VerticalSlider(new Rect(0,20,20,200), m_vertSliderTempMsg,0,Screen.height);
			
			GUI.BeginGroup(new Rect(m_horSliderTempMsg, m_vertSliderTempMsg, Screen.width, Screen.height));
			GUI.Box(new Rect(0, 0, 200, m_tempMessages.Count*20), string.Empty);

			for (int i = 0; i < m_tempMessages.Count; i++)
			{
				// Rows are 15 pixels apart, while the background box grows by 20 pixels per
				// message.
				GUI.Label(new Rect(0, 15*i, Screen.width, Screen.height), m_tempMessages[i].message);
			}

			GUI.EndGroup();
		}

        if(m_subscriptors.Count>0)
        {
            m_horSliderSusc= GUI.HorizontalSlider(new Rect(Screen.width-200,0,200,20), m_horSliderSusc,0,Screen.width);
            m_vertSliderSusc= GUI.VerticalSlider(new Rect(Screen.width-10,20,20,200), m_vertSliderSusc,0,Screen.height);
            GUI.BeginGroup(new Rect(m_horSliderSusc, m_vertSliderSusc, 400, 400));
            GUI.Box(new Rect(0, 0, 200, m_subscriptors.Count*20), string.Empty);
            int counter = 0;
            foreach(KeyValuePair<string, System.Func<string> > suscriptor in m_subscriptors )
            {
                // Each callback runs on every GUI pass, so it should be cheap.
                GUI.Label(new Rect(0, 15*counter, 300, 30), suscriptor.Key + ": "+suscriptor.Value());
                counter++;
            }
            GUI.EndGroup();
        }
    }


    /// <summary>
    /// Clears the shared subscriber table and destroys the singleton's object with it.
    /// </summary>
    void OnDestroy()
    {
        m_subscriptors.Clear();
        if (m_instance) Destroy(m_instance.gameObject);
    }
}
