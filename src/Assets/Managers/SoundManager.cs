/*
 * Plays game audio through static state that every member shares, so Init must run first. Init
 * finds a pool of AudioSource children under "Root/AudioSources", plus one delayed source and one
 * ambient source, and loads named clips from Resources into a dictionary. Short sounds go to the
 * first pool source that is not playing, while delayed sounds and looping background clips each
 * reuse their single dedicated source. The sound flag gates PlaySound, delayed sounds and the menu
 * melody; the FX flag gates PlayFX and the ambient loop. The random helpers build a clip key by
 * appending a random number to a base name.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class SoundManager
{
    /// <summary>
    /// Pairs a clip key with a delay in seconds.
    /// </summary>
    public struct DelayedSound
    {
        public string audioName;
        public float timeDelay;

        public DelayedSound(string name, float delay)
        {
            audioName = name;
            timeDelay = delay;
        }
    }

	/// <summary>
	/// The instance holds no state of its own, because every field and every play method is static.
	/// </summary>
	private static readonly SoundManager _instance = new SoundManager();
	
	/// <summary>
	/// Array of available sounds.
	/// </summary>
	private static Dictionary<string, AudioClip> m_sounds = null;
	
	/// <summary>
	/// Audio sources to use for sounds.
	/// </summary>
	private static AudioSource[] m_audioSources = null;
	
	/// <summary>
	/// Delayed audio source.
	/// </summary>
	private static AudioSource m_audioSourceDelayed = null;
	
	/// <summary>
	/// Ambient audio source.
	/// </summary>
	private static AudioSource m_audioSourceAmbient = null;
	
	/// <summary>
	/// Music and Sound activity
	/// </summary>
	private static bool m_soundActive;
	/// <summary>
	/// Both activity flags start false, so nothing plays until SetSound and SetFX turn them on.
	/// </summary>
	private static bool m_fxActive;
	private static bool m_melodyPlayed = false;
	
    /// <summary>
    /// Explicit constructor (no default constructor)
    /// </summary>
	private SoundManager()
	{
	}

    /// <summary>
    /// Gets the _instance property
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }
    
    /// /// /////////////
    /// // ACCESSORS //
    /// ///////////////
    
    /// <summary>
    /// Gets the sound activation state
    /// </summary>
    public static bool GetSoundState()
    {
        return m_soundActive;
    }
    /// <summary>
    /// Gets the FX activation state
    /// </summary>
    public static bool GetFxState()
    {
        return m_fxActive;
    }
    
    /// <summary>
    /// Sets the sound activation state
    /// </summary>
    public static void SetSound( bool active )
    {
        // Updates the flag the play methods read and passes the same state on to GameConfig.
        m_soundActive = active;
        GameConfig.SetMusicState(active);
    }
    
    /// <summary>
    /// Sets the FX activation state
    /// </summary>
    public static void SetFX( bool active )
    {
        m_fxActive = active;
        GameConfig.SetFXState(active);
    }
    
    /// <summary>
    /// Init SoundManager and load audio sources
    /// </summary>
    public static void Init()
    {
        // Init needs these scene objects to exist, and every child of the AudioSources object must
        // carry an AudioSource, since each one is used directly.
        GameObject go = GameObject.Find("Root/AudioSources");
        // The child count fixes the pool size, which is the most one-shot sounds that can play at
        // once.
        int numChildren = go.transform.GetChildCount();

        m_audioSources = new AudioSource[numChildren];

        for(int i = 0; i < numChildren; ++i)
        {
            m_audioSources[i] = go.transform.GetChild(i).GetComponent<AudioSource>();
            m_audioSources[i].volume = 1f;
        }

        m_audioSourceDelayed = GameObject.Find ("Root/AudioSourceDelayed").GetComponent<AudioSource>();
        m_audioSourceAmbient = GameObject.Find ("Root/AudioSourceAmbient").GetComponent<AudioSource>();

        //Audio Manager
        m_sounds = new Dictionary<String, AudioClip>();
        
        // Keys are the names callers pass and need not match the resource file names; for example,
        // GolpeAro1 loads GolpeAro2. Init builds a fresh dictionary on each call, so the Add calls
        // never meet keys left over from an earlier run. A resource that fails to load is stored
        // as null through the as cast.
        m_sounds.Add("TiroLimpio1",   Resources.Load("Sounds/Limpia1", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("TiroLimpio2",   Resources.Load("Sounds/Limpia2", typeof(AudioClip)) as AudioClip);

        m_sounds.Add("GolpeAro1",   Resources.Load("Sounds/GolpeAro2", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("GolpeAro2",   Resources.Load("Sounds/GolpeAro3", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("GolpeAro3",   Resources.Load("Sounds/GolpeAro4", typeof(AudioClip)) as AudioClip);
        
        m_sounds.Add("GolpeTablero1",   Resources.Load("Sounds/golpeTablero1", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("GolpeTablero2",   Resources.Load("Sounds/golpeTablero2", typeof(AudioClip)) as AudioClip);

        m_sounds.Add("Pasos1",   Resources.Load("Sounds/pasos1", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("Pasos2",   Resources.Load("Sounds/pasos2", typeof(AudioClip)) as AudioClip);

        m_sounds.Add("Bote1",   Resources.Load("Sounds/bote1", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("Bote2",   Resources.Load("Sounds/bote2", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("Bote3",   Resources.Load("Sounds/bote3", typeof(AudioClip)) as AudioClip);

        m_sounds.Add("InicioPitido",   Resources.Load("Sounds/go", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("Final",   Resources.Load("Sounds/buzzer", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("Menu",   Resources.Load("Sounds/menu", typeof(AudioClip)) as AudioClip);
        m_sounds.Add("Beep",   Resources.Load("Sounds/Beep", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("InicioIntro",   Resources.Load("Sounds/inicio", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("Ambiente",   Resources.Load("Sounds/ambiente", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("Click",   Resources.Load("Sounds/click", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("Bonus",   Resources.Load("Sounds/bonus", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("Rack",   Resources.Load("Sounds/rack", typeof(AudioClip)) as AudioClip);

		m_sounds.Add("Publico",   Resources.Load("Sounds/publico", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("publico1",   Resources.Load("Sounds/publico1", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("publico2",   Resources.Load("Sounds/publico2", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("publico3",   Resources.Load("Sounds/publico3", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("publico4",   Resources.Load("Sounds/publico4", typeof(AudioClip)) as AudioClip);
		m_sounds.Add("publico5",   Resources.Load("Sounds/publico5", typeof(AudioClip)) as AudioClip);

        m_melodyPlayed = false;
	}

    /// /////////////////////
    /// // PLAYING SOUNDS //
    /// /////////////////////
    
    /// <summary>
    /// Plays a sound. If sound state is off,
    /// will not play.
    /// </summary>
    public static void PlaySound( string soundName )
    {
        // When sound is off the request is dropped silently.
        if (!m_soundActive)
            return;
        
        if (!m_sounds.ContainsKey (soundName))
        {
            Debug.Log("El audio " + soundName + " no existe/no se puede reproducir");
            return;
        }
        
        // Scans the pool in order and takes the first idle source. If every source is busy, the
        // sound is dropped without the error log that PlayFX writes.
        for(int i = 0; i < m_audioSources.Length; ++i)
        {
            if (!m_audioSources[i].isPlaying)
            {
                m_audioSources[i].clip = m_sounds[soundName];
                m_audioSources[i].Play();
                break;	
            }
        }
    }

    /// <summary>
    /// Plays an FX. If sound state is off,
    /// will not play.
    /// </summary>
    public static void PlayFX( string fxName )
    {
        if (!m_fxActive)
            return;

        if (!m_sounds.ContainsKey (fxName))
        {
            Debug.Log("El fx " + fxName + " no existe/no se puede reproducir");
            return;
        }
        
        // Uses the same first-idle scan as PlaySound.
        for(int i = 0; i < m_audioSources.Length; ++i)
        {
            if(!m_audioSources[i].isPlaying)
            {
				m_audioSources[i].clip = m_sounds[fxName];
				m_audioSources[i].Play();
				// Returning here means the error below is reached only when every pool source is
				// busy.
				return;
			}
		}

        //if you reach here, there is no available AudioSource
        Debug.LogError("TODOS LOS CANALES DE AUDIO OCUPADOS");
    }
    
    public static void PlayDelayedSound( string soundName, float delayedTime )
    {
        if (!m_soundActive)
            return;
        
        if (!m_sounds.ContainsKey (soundName))
        {
            Debug.Log("El audio " + soundName + " no existe/no se puede reproducir");
            return;
        }

        // There is only one delayed source, so a new request replaces its clip and restarts it,
        // which cancels any delayed sound still pending.
        m_audioSourceDelayed.clip = m_sounds[soundName];
        // Play takes its delay in samples at a 44.1 kHz reference rate. Seconds are therefore
        // multiplied by 44100, so 0.5 s becomes 22050 samples, and the cast drops any fraction.
        m_audioSourceDelayed.Play((ulong)(delayedTime * 44100));
    }
    
    public static void PlayScoredShoot()
    {
        // Integer Random.Range leaves out the upper bound, so this gives 1 or 2, matching the keys
        // TiroLimpio1 and TiroLimpio2.
        byte rnd = (byte)UnityEngine.Random.Range(1, 3);
        string soundName = "TiroLimpio" + rnd.ToString();    
        PlayFX(soundName);
    }
    
    public static void PlayHoopHit()
    {
        // Gives 1 to 3, covering GolpeAro1 to GolpeAro3.
        byte rnd = (byte)UnityEngine.Random.Range(1, 4);
        string soundName = "GolpeAro" + rnd.ToString();    
        PlayFX(soundName);
    }
    
    public static void PlayBackBoardHit()
    {
        // Gives 1 or 2, covering GolpeTablero1 and GolpeTablero2.
        byte rnd = (byte)UnityEngine.Random.Range(1, 3);
        string soundName = "GolpeTablero" + rnd.ToString();    
        PlayFX(soundName);
    }
    
    public static void PlayFloorTouch()
    {
        // Gives 1 to 3, covering Bote1 to Bote3.
        byte rnd = (byte)UnityEngine.Random.Range(1, 4);
        string soundName = "Bote" + rnd.ToString();    
        PlayFX(soundName);
    }
    
    public static void PlaySteps()
    {
        // Values 1, 2 or 3 give a one-in-three chance that a step sound plays at all.
        byte rndShould = (byte)UnityEngine.Random.Range(1, 4);
        if(rndShould == 1)
        {
            byte rnd = (byte)UnityEngine.Random.Range(1, 3);
            string soundName = "Pasos" + rnd.ToString();  
            // The integer overload returns 150 to 699, so the delay runs from 0.15 to 0.699
            // seconds.
            float time = UnityEngine.Random.Range(150,700) / 1000f;
            PlayDelayedSound(soundName,time);
        }
    }
    
    public static void PlayPeopleScored()
    {
        string baseName = "publico";
        // Gives 1 to 5, choosing among publico1 to publico5; the capitalised Publico key is never
        // picked here.
        byte rnd = (byte)UnityEngine.Random.Range(1, 6);
		
        PlayFX(baseName + rnd.ToString());   
    }
    
    public static void PlayPeopleFailed()
    {
    }

    public static void PlayAmbientSound()
    {
    }
    
    public static void PlayMelody()
    {
        if (!m_soundActive)
            return;
        
        // The melody and the ambient loop share one source, so starting either one replaces the
        // other.
        m_audioSourceAmbient.clip = m_sounds["Menu"];
        m_audioSourceAmbient.loop = true;
        
        m_audioSourceAmbient.Play();
    }
    
    public static void PlayAmbient()
    {
        // The ambient loop is gated by the FX flag, not the sound flag.
        if (!m_fxActive)
            return;
        
        m_audioSourceAmbient.clip = m_sounds["Ambiente"];
        m_audioSourceAmbient.loop = true;
        
        m_audioSourceAmbient.Play();
    }
    
    public static void StopMelody()
    {
        // Stops the ambient source unless no clip is set or the clip's name is exactly Menu.
        if (m_audioSourceAmbient.clip != null  && m_audioSourceAmbient.clip.name != "Menu")
        {
                m_audioSourceAmbient.Stop();
        }
    }
    
    public static bool IsPlayingAmbientMelody()
    {
        // Returns true while either the melody or the ambient loop is playing, since both use this
        // source.
        return m_audioSourceAmbient.isPlaying;
    }
    
    /// <summary>
    /// Stops all sounds.
    /// </summary>
    public static void StopAllSounds()
    {
        // Stops every pool source, whether or not it is playing.
        for(int i = 0; i < m_audioSources.Length; ++i)
        {
            m_audioSources[i].Stop();
        }

		// Leaves the ambient source running when its clip is named "menu".
		if (m_audioSourceAmbient.clip != null  && m_audioSourceAmbient.clip.name != "menu")
		{
			m_audioSourceAmbient.Stop();
		}

        // Also stops any pending or playing delayed sound.
        m_audioSourceDelayed.Stop();
    }
    
    public static void PlayRackBonusEffect()
    {
        PlayFX("Rack");
    }

    public static void PlayMultiplierEffect()
    {
        PlayFX("Bonus");
    }
}
