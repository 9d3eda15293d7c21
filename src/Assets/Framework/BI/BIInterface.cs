/*
 * Builds analytics event URLs from the game's enums and sends them through a single BIManager
 * component. Init must run first: it fills the three code tables and creates the GameObject that
 * carries the manager, and AddBIEvent reads both. Each AddBIEvent call turns an event type, a
 * platform and match data into one slash-separated URL and hands it to the manager, which queues
 * and delivers it. SaveEventsToDisk asks the same manager to persist whatever is still pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class BIInterface
{
    /// <summary>
    /// Values start at 1 and follow declaration order. BIManager.GetDateFromEventUrl turns the last
    /// two digits of the URL code back into this enum, so this numbering must match the codes set
    /// in SetEventValues (Reto is 2 and maps to e00002).
    /// </summary>
    public enum EventType
    {
        Login = 1,
        Reto,
        InicioPartido,
        FinPartido,	
        FinPartidoMenu,
        Publicidad,
        ValidacionPinCode,
        LoginValbeza,
        InicioPartidoValbeza,
        FinPartidoValbeza
    };

    public enum PlatformEvent
    { 
        iphone = 1,
        ipad,
        android,
        pc,
        ipod
    };

    /// <summary>
    /// Created once in Init; AddBIEvent and SaveEventsToDisk dereference it, so calling either of
    /// them before Init fails.
    /// </summary>
    private static BIManager m_BIManager;
    private static GameObject m_BIManagerObject;

    /// <summary>
    /// Fixed path segments written into every URL; nothing in this class changes them.
    /// </summary>
    private static string m_gameType = "g00001";
    private static string m_logged = "SI";
    private static string m_userId = "99999";
    private static string m_from = "f00004";
    
    #region BI Values
    /// <summary>
    /// Lookup tables from enum values to URL codes, filled by SetEventValues; a key without an
    /// entry makes AddBIEvent throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<Game.GameMode, string> m_gameModeValues = new Dictionary<Game.GameMode, string>();
    private static Dictionary<PlatformEvent, string> m_platformEventValues = new Dictionary<PlatformEvent, string>();
    private static Dictionary<EventType, string> m_eventTypeValues = new Dictionary<EventType, string>();
	#endregion
    
    /// <summary>
    /// Call this only once: SetEventValues uses Dictionary.Add, which throws on a repeated key, and
    /// a second call would also create another BIManager object.
    /// </summary>
    public static void Init()
    {
        SetEventValues();
        m_BIManagerObject = new GameObject();
        m_BIManagerObject.name = "BIManager";
        m_BIManager = m_BIManagerObject.AddComponent<BIManager>();
        m_BIManager.Init();
    }

    #region LOG METHODS
    /// <summary>
    /// Every URL starts with the same six segments (game type, device id, event code, origin,
    /// platform code, user id), then type-specific fields, then a trailing slash. A Login on
    /// android gives .../e00001/f00004/p00003/99999/&lt;timestamp&gt;/. Segment order matters,
    /// because BIManager.GetDateFromEventUrl reads the timestamp back by position to rebuild the
    /// event id after a restart.
    /// </summary>
    public static void AddBIEvent(EventType eventType, PlatformEvent platform, int playerId = 0, float idPartido = 0, Game.GameMode gameMode = Game.GameMode.Survival)
    {
        string finalUrl = "http://biservices.example/" + m_gameType;
        finalUrl += "/" + SystemInfo.deviceUniqueIdentifier;
        finalUrl += "/" + m_eventTypeValues[eventType];
        finalUrl += "/" + m_from;
        finalUrl += "/" + m_platformEventValues[platform];
        finalUrl += "/" + m_userId;
        switch (eventType)
        {
            case EventType.ValidacionPinCode:
            case EventType.LoginValbeza:
            case EventType.Login:
                // The yyyyMMddHHmmss format gives 14 digits with one-second resolution; a reloaded
                // event uses this value as its id.
                finalUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                break;
            case EventType.Reto:
                finalUrl += "/" + "id99999";
                finalUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                break;
            // Match events add the mode code, the login flag, the timestamp, the match number and
            // the player id, so the timestamp lands three segments after the user id.
            case EventType.InicioPartido:
			case EventType.InicioPartidoValbeza:
                finalUrl += "/" + m_gameModeValues[gameMode];
				finalUrl += "/" + m_logged;
                finalUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                finalUrl += "/" + idPartido.ToString();
                finalUrl += "/" + playerId.ToString();
                break;
            case EventType.FinPartido:
			case EventType.FinPartidoValbeza:
                finalUrl += "/" + m_gameModeValues[gameMode];
				finalUrl += "/" + m_logged;
                finalUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                finalUrl += "/" + idPartido.ToString();
                finalUrl += "/" + playerId.ToString();
                break;
            case EventType.FinPartidoMenu:
                finalUrl += "/" + m_gameModeValues[gameMode];
				finalUrl += "/" + m_logged;
                finalUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                finalUrl += "/" + idPartido.ToString();
                finalUrl += "/" + playerId.ToString();
                break;
            case EventType.Publicidad:
                // The last opened ad URL comes from Blackboard; any slash inside it adds extra
                // path segments and moves the timestamp to a later position.
                finalUrl += "/" + Blackboard.LastAdUrlOpened;
                finalUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                break;
        }
        finalUrl += "/";


        // The manager stores the URL and sends only once enough events are waiting, so this call
        // does not mean a request goes out now.
        m_BIManager.SendBIEvent(finalUrl);
    }
    #endregion

    #region PRIVATE METHODS
    private static void SetEventValues()
    {
		#region BI Values
        //GAME MODES
        m_gameModeValues.Add(Game.GameMode.Challenge, "m00001");
        m_gameModeValues.Add(Game.GameMode.Survival, "m00002");
        m_gameModeValues.Add(Game.GameMode.Valbeza, "m00003");
		
		//PLATFORM OPERATIVE SYSTEM
        m_platformEventValues.Add(PlatformEvent.iphone, "p00001");
        m_platformEventValues.Add(PlatformEvent.ipad, "p00002");
        m_platformEventValues.Add(PlatformEvent.android, "p00003");
        m_platformEventValues.Add(PlatformEvent.pc, "p00004");
        m_platformEventValues.Add(PlatformEvent.ipod, "p00005");

		//EVENT TYPES
        m_eventTypeValues.Add(EventType.Login, "e00001");
        m_eventTypeValues.Add(EventType.Reto, "e00002");
        m_eventTypeValues.Add(EventType.InicioPartido, "e00003");
        m_eventTypeValues.Add(EventType.FinPartido, "e00004");
        m_eventTypeValues.Add(EventType.FinPartidoMenu, "e00005");
        m_eventTypeValues.Add(EventType.Publicidad, "e00006");
        m_eventTypeValues.Add(EventType.ValidacionPinCode, "e00007");
        m_eventTypeValues.Add(EventType.LoginValbeza, "e00008");
        m_eventTypeValues.Add(EventType.InicioPartidoValbeza, "e00009");
        m_eventTypeValues.Add(EventType.FinPartidoValbeza, "e00010");
		#endregion
    } 

    /// <summary>
    /// Writes every event the manager still holds, sent or not, into PlayerPrefs so the next Init
    /// can reload them.
    /// </summary>
    public static void SaveEventsToDisk()
    {
        m_BIManager.SaveEventsToMemory();
    }
    #endregion

}
