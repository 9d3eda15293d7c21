/*
 * Loads animation clips from Resources under Animations/ on first request, adjusts them and caches
 * them by name, so later calls return the same configured clip.
 */
using System.Collections.Generic;
using UnityEngine;

// Clips de animacion compartidos por todos los prefabs de jugador.
public static class AnimationLibrary
{
	private const string m_path = "Animations/";
	private const float m_showEventTime = 0.5f;

	private static Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();

	public static AnimationClip GetAnimationClip(string name)
	{
		AnimationClip clip;
		if (m_clips.TryGetValue(name, out clip))
		{
			return clip;
		}

		clip = Resources.Load(m_path + name, typeof(AnimationClip)) as AnimationClip;
		// A clip that fails to load is not cached, so every later call for that name tries
		// Resources again.
		if (clip == null)
		{
			return null;
		}

		if (name == "CogerPelota" || name == "CogerPelotaAlto")
		{
			// El jugador ya tiene la pelota en la mano
			AnimationEvent showEvent = new AnimationEvent();
			showEvent.time = m_showEventTime;
			showEvent.functionName = "Event";
			showEvent.stringParameter = "show";
			clip.AddEvent(showEvent);
		}

		// Names starting with Iddle, Correr, Andar or Trote loop, and every other clip plays once.
		if (name.StartsWith("Iddle") || name.StartsWith("Correr") || name.StartsWith("Andar") || name.StartsWith("Trote"))
		{
			clip.wrapMode = WrapMode.Loop;
		}
		else
		{
			clip.wrapMode = WrapMode.Once;
		}

		m_clips.Add(name, clip);
		return clip;
	}
}
