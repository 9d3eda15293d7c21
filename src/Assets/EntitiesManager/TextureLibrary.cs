/*
 * Caches textures loaded from Resources, keyed by the path used to load them. InitialLoad preloads
 * background, button and player images, using "_low" player paths on low-memory devices, and
 * GetTexture loads and caches any path on first request. FreeTextures unloads cached assets whose
 * key does not end in 'X', then empties the cache so later requests load again.
 */
using System.Collections.Generic;

using UnityEngine;

public static class TextureLibrary
{
	private static Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
	
	public static void InitialLoad()
	{
		AddTexture("UI/Textures/BG/bg_mainMenuX");
		AddTexture("UI/Textures/BG/BGdesbloqueadoX");
		AddTexture("UI/Textures/BG/bgX");
		AddTexture("UI/Textures/Botones/BtnX");	
		AddTexture("UI/Textures/Botones/btn_peqX");	
		
		string _lowMemTail = string.Empty;
		// Si el device es low memory. Cargamos fotos de calidad inferior
		if (Court.IsLowMemoryDevice())
			_lowMemTail = "_low";
		
		// On a low-memory device this key becomes "UI/Textures/Players/Casanova_low", so only that
		// exact path hits the cache.
		AddTexture("UI/Textures/Players/Casanova" + _lowMemTail);	
		AddTexture("UI/Textures/Players/ElDuque" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Engineer" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Jack Lee" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Machinegun" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Magicroissant" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Professor" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Quartermaster" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Scope" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Speedy Parker" + _lowMemTail);	
		AddTexture("UI/Textures/Players/Swamp" + _lowMemTail);	
		AddTexture("UI/Textures/Players/The Man" + _lowMemTail);	
	}
	
	public static void FreeTextures()
	{
		List<string> keys = new List<string>(m_textures.Keys);
		
		// Liberamos los assets texturas
		foreach(string key in keys)
		{
			// Keys ending in 'X' are not unloaded here, yet Clear below still drops them from the
			// cache.
			if (key[key.Length - 1] != 'X')
			{
				Resources.UnloadAsset(m_textures[key]);
				m_textures[key] = null;
			}
		}
		
		keys.Clear();
		m_textures.Clear();
	}
	
	public static Texture GetTexture(string name)
	{
		if (!m_textures.ContainsKey(name))
		{
			AddTexture(name);
		}
		
		return m_textures[name];
	}
	
	public static void AddTexture(string name)
	{
		Texture txt = (Texture)Resources.Load(name);

		// Add throws if the path is already cached, so calling InitialLoad twice without
		// FreeTextures fails.
		m_textures.Add(name, txt);
	}
}
