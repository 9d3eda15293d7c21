/*
 * Keeps analytics URLs in a bounded in-memory table, sends them in batches over HTTP and keeps
 * unsent ones in PlayerPrefs between sessions. SendBIEvent stores each URL as a Waiting event.
 * Once at least two are waiting, up to ten are marked Sent and each gets its own request
 * coroutine. A successful reply removes the event, while an error or a six-second timeout sets it
 * back to Waiting for a later batch. Init reloads events saved by SaveEventsToMemory and rebuilds
 * their ids from the timestamp inside each URL.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BIManager : MonoBehaviour
{
    /// <summary>
    /// Only Waiting and Sent are assigned in this class: Waiting events are eligible for the next
    /// batch and Sent ones are in flight.
    /// </summary>
    public enum EventState
    {
        Waiting = 1,
        Sent,
        Received
    };
    /// <summary>
    /// This is a struct, so GetWaitingEvent and the coroutine change a copy and must write it back
    /// into the dictionary for the change to stick.
    /// </summary>
    public struct BIEvent
    {
        public String eventId;
        public String eventUrl;
        public EventState state;
    };

    private const string m_BIStoreDataPrefix = "BIEvent#";

    /// <summary>
    /// Keyed by eventId; holds both waiting and in-flight events and is capped at m_maxEventsStored
    /// entries.
    /// </summary>
    private Dictionary<String, BIEvent> m_BIEvents = new Dictionary<string, BIEvent>();
    private bool[] m_freeBIEventsIndex;
    private bool m_init = false;
    /// <summary>
    /// The capacity also bounds the PlayerPrefs slots BIEvent#0 to BIEvent#99 that the save and
    /// load methods use.
    /// </summary>
    private int m_maxEventsStored = 100;
    private int m_eventsCreated = 0;

    private Queue<BIEvent> m_eventBuffer = new Queue<BIEvent>();
    /// <summary>
    /// A batch starts once this many events are waiting, and one batch then launches at most
    /// m_bufferSendSizeMax requests.
    /// </summary>
    private int m_bufferSendSize = 2;
    private int m_bufferSendSizeMax = 10;

    /// <summary>
    /// Must run before SendBIEvent. LoadEventsFromMemory runs here so that restored events join the
    /// table before any new ones.
    /// </summary>
    public void Init()
    {
        m_freeBIEventsIndex = new bool[m_maxEventsStored];
        
        LoadEventsFromMemory();

        m_init = true;
    }

    void Update()
    {
    }

    #region PUBLIC METHODS
    /// <summary>
    /// When the table is full the URL is dropped and an error is logged, but the send check still
    /// runs so the backlog can drain.
    /// </summary>
    public void SendBIEvent(string url)
    {
        if (!SaveNewEvent(url))
        {
            Debug.LogError("NO SE PUEDEN ENCOLAR MAS PETICIONES");
        }

        if (EnoughWaitingEvents())
        {
            SendAndProcessEvents();
        }
    }
    #endregion
    #region PRIVATE METHODS
    /// <summary>
    /// Counting stops as soon as the threshold is met. With a threshold of 2 and only one waiting
    /// event it returns false, and nothing is sent.
    /// </summary>
    private bool EnoughWaitingEvents()
    {
        int waitingEvents = 0;
        foreach (BIEvent auxEvent in m_BIEvents.Values)
        {
            if (auxEvent.state == EventState.Waiting)
            {
                waitingEvents++;
            }
            if (waitingEvents >= m_bufferSendSize)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Each of the ten iterations claims a different event because GetWaitingEvent marks it Sent.
    /// Iterations after the last waiting event get the -999 sentinel and start nothing.
    /// </summary>
    private void SendAndProcessEvents()
    {
        for (int i = 0; i < m_bufferSendSizeMax; ++i)
        {
            BIEvent auxEvent = GetWaitingEvent();
            if (auxEvent.eventId != "-999")
            {
                StartCoroutine(SendBIPetition(auxEvent));
            }
        }
    }
    /// <summary>
    /// Returns right after writing back the updated struct, so the key enumeration is not advanced
    /// after the dictionary changes. The -999 id means that nothing was waiting.
    /// </summary>
    private BIEvent GetWaitingEvent()
    {
        foreach (String keyId in m_BIEvents.Keys)
        {
            BIEvent auxEvent = m_BIEvents[keyId];
            if (auxEvent.state == EventState.Waiting)
            {
                auxEvent.state = EventState.Sent;
                m_BIEvents[keyId] = auxEvent;
                return auxEvent;
            }
        }
        return new BIEvent() { eventId = "-999" };
    }

    /// <summary>
    /// A new event's id is the timestamp plus Time.time plus a running counter, so ids stay
    /// distinct within a session; a reloaded event uses the timestamp parsed from its URL. A
    /// duplicate id is skipped but still reports success, so the method returns false only when the
    /// table is full.
    /// </summary>
    private bool SaveNewEvent(string url, bool loadedFromMemory = false)
    {
        if (m_BIEvents.Count >= m_maxEventsStored)
        {
            return false;
        }
        BIEvent newEvent = new BIEvent();
        newEvent.eventUrl = url;
        if (!loadedFromMemory)
        {
            newEvent.eventId = DateTime.Now.ToString("yyyyMMddHHmmss") + Time.time.ToString() + "_" + (m_eventsCreated++).ToString();
        }
        else
        {
            String dateOfEvent = GetDateFromEventUrl(url);
            newEvent.eventId = dateOfEvent;
        }

        newEvent.state = EventState.Waiting;
        
        //Evitamos eventos repetidos al guardar en memoria y al comenzar habiendo leido el mismo evento
        if (!m_BIEvents.ContainsKey(newEvent.eventId))
        {
            m_BIEvents.Add(newEvent.eventId, newEvent);
        }
        Debug.Log("=======================>CURRENT EVENTS: " + m_BIEvents.Count);
        return true;
    }
    private void SaveNewEventLoaded(string url, string id)
    {
        if (m_BIEvents.Count >= m_maxEventsStored)
        {
            return;
        }

        BIEvent newEvent = new BIEvent();
        newEvent.eventUrl = url;
        newEvent.eventId = id;

        newEvent.state = EventState.Waiting;

        m_BIEvents.Add(newEvent.eventId, newEvent);
    }
    #endregion

    #region COROUTINES
    /// <summary>
    /// Runs one request per event. Time.deltaTime is added up each frame, so a reply that takes 6
    /// seconds or more of frame time counts as failed.
    /// </summary>
    IEnumerator SendBIPetition(BIEvent newEvent)
    {
        //Hacemos la petición utilizando WWW y una coroutine
        WWW www = new WWW(newEvent.eventUrl);

        //Creamos un auxiliar para llevar la cuenta del tiempo de espera
        float elapsedTime = 0.0f;

        //Mientras el WWW esté haciendo la petición actualizamos el tiempo
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;

            //Si el tiempo de espera supera el tiempo de timeout salimos del bucle
            if (elapsedTime >= 6.0f)
                break;
            yield return null;
        }

        // On a timeout or an error the event goes back to Waiting, so a later batch retries it.
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("ERROR EN LA LLAMADA A " + newEvent.eventUrl);
            BIEvent auxEvent = m_BIEvents[newEvent.eventId];
            auxEvent.state = EventState.Waiting;
            m_BIEvents[newEvent.eventId] = auxEvent;
            yield break;
        }

        // The request finished without error, so the event leaves the table and will not be saved.
        if (www.isDone)
        {
            m_BIEvents.Remove(newEvent.eventId);
        }
    }
    #endregion
    #region STORING METHODS
    /// <summary>
    /// Each slot is deleted as it is read, so loaded events leave PlayerPrefs; SaveEventsToMemory
    /// writes them back if they are still pending. Loaded URLs beyond the table capacity are
    /// discarded.
    /// </summary>
    private void LoadEventsFromMemory()
    {
        int loadedEvents = 0;
        for (int i = 0; i < m_maxEventsStored; ++i)
        {
            if (PlayerPrefs.HasKey(m_BIStoreDataPrefix + i.ToString()))
            {
                String eventUrl = PlayerPrefs.GetString(m_BIStoreDataPrefix + i.ToString());

                PlayerPrefs.DeleteKey(m_BIStoreDataPrefix + i.ToString());

                SaveNewEvent(eventUrl, true);
                ++loadedEvents;
            }
        }
        Debug.Log("===================>LOADED EVENTS: " + loadedEvents);
    }
    /// <summary>
    /// Writes only URLs, in dictionary order, to consecutive slots from 0. It then deletes every
    /// slot above the last one written, so an earlier, longer save cannot reload stale events. Ids
    /// are not saved; GetDateFromEventUrl rebuilds them on load.
    /// </summary>
    public void SaveEventsToMemory()
    {
        int savedEvents = 0;
        foreach (String keyId in m_BIEvents.Keys)
        {
            PlayerPrefs.SetString(m_BIStoreDataPrefix + savedEvents.ToString(), m_BIEvents[keyId].eventUrl);
            ++savedEvents;
            if (savedEvents >= m_maxEventsStored)
            {
                break;
            }
        }
        for (int i = savedEvents; i < m_maxEventsStored; ++i)
        {
            PlayerPrefs.DeleteKey(m_BIStoreDataPrefix + i.ToString());
        }
        PlayerPrefs.Save();
        Debug.Log("================>SAVED EVENTS: " + savedEvents);
    }

    /// <summary>
    /// Splitting on '/' gives http:, an empty piece, the host, then the segments from BIInterface,
    /// so index 5 is the event code: e00003 yields 03, which is InicioPartido. The timestamp then
    /// sits at index 9, 10 or 11, depending on how many type-specific fields come before it. Types
    /// without a case here return an empty id.
    /// </summary>
    public String GetDateFromEventUrl(string url)
    {
        String[] splitDate = url.Split('/');
        Int32 type = System.Convert.ToInt32(splitDate[5].Substring(4, 2));
        BIInterface.EventType eventType = (BIInterface.EventType)type;
        string eventId = string.Empty;
        switch (eventType)
        {
            case BIInterface.EventType.ValidacionPinCode:
            case BIInterface.EventType.LoginValbeza:
            case BIInterface.EventType.Login:
                eventId = splitDate[9];
                break;
            case BIInterface.EventType.Reto:
            case BIInterface.EventType.Publicidad:
                eventId = splitDate[10];
                break;
            case BIInterface.EventType.InicioPartido:
            case BIInterface.EventType.FinPartido:
            case BIInterface.EventType.FinPartidoMenu:
                eventId = splitDate[11];
                break;
        }
        return eventId;
    }
    #endregion
}
