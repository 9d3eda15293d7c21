// Stand-in for the Unity engine: PlayerPrefs (memory, and the file named by UNITY_PLAYERPREFS),
// WWW / WWWForm over HttpClient (scheme and host replaced by UNITY_WWW_BASE), and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null) Load();
				return s_values;
			}
		}
		static string FilePath { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"); } }

		// Reads the file named by UNITY_PLAYERPREFS again (as at a new start of the player).
		public static void Load()
		{
			s_values = new Dictionary<string, object>();
			string f = FilePath;
			if (string.IsNullOrEmpty(f) || !File.Exists(f)) return;
			foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)))
			{
				if (p.Value.ValueKind == JsonValueKind.String) s_values[p.Key] = p.Value.GetString();
				else if (p.Value.TryGetInt32(out int i) && !p.Value.GetRawText().Contains(".")) s_values[p.Key] = i;
				else s_values[p.Key] = p.Value.GetSingle();
			}
		}
		static void Write()
		{
			string f = FilePath;
			if (!string.IsNullOrEmpty(f)) File.WriteAllText(f, JsonSerializer.Serialize(s_values.ToDictionary(p => p.Key, p => p.Value is float ? (object)FloatNumber((float)p.Value) : p.Value)));
		}
		// A float keeps a decimal point in the file (1 is written 1.0), so Load reads it back as a float.
		static JsonElement FloatNumber(float v)
		{
			string s = ((double)v).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			return JsonSerializer.Deserialize<JsonElement>(s.Contains(".") || s.Contains("E") ? s : s + ".0");
		}
		/// <summary>
		/// Every set writes the file at once; Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set(string k, object v) { Values[k] = v; Write(); }

		public static int GetInt(string k) { return GetInt(k, 0); }
		public static int GetInt(string k, int d) { object v; return Values.TryGetValue(k, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string k) { return GetFloat(k, 0); }
		public static float GetFloat(string k, float d) { object v; return Values.TryGetValue(k, out v) && v is float ? (float)v : d; }
		public static string GetString(string k) { return GetString(k, ""); }
		public static string GetString(string k, string d) { object v; return Values.TryGetValue(k, out v) && v is string ? (string)v : d; }
		public static void SetInt(string k, int v) { Set(k, v); }
		public static void SetFloat(string k, float v) { Set(k, v); }
		public static void SetString(string k, string v) { Set(k, v); }
		public static bool HasKey(string k) { return Values.ContainsKey(k); }
		public static void DeleteKey(string k) { Values.Remove(k); Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
		public static void Save() { Write(); }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { m_fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();
		// Requests on the way: while there are any, frames take their real time (see Engine.Frame).
		internal static int s_inFlight;
		Task m_task;
		public string url;
		public string error;
		public string text = "";
		public bool isDone { get { return m_task.IsCompleted; } }
		/// <summary>
		/// Jumps from 0 to 1 when the task finishes; Unity reports partial progress while the
		/// download runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Redirect(url);
			System.Threading.Interlocked.Increment(ref s_inFlight);
			m_task = Run(target, form);
		}
		// The setting UNITY_WWW_BASE takes the place of the scheme and host of every request; without it no request leaves.
		internal static string Redirect(string url)
		{
			string b = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
			if (string.IsNullOrEmpty(b)) return null;
			Uri u = new Uri(url);
			return b.TrimEnd('/') + u.PathAndQuery;
		}
		async Task Run(string target, WWWForm form)
		{
			try
			{
				if (target == null) throw new HttpRequestException("no network here: set UNITY_WWW_BASE to a server on 127.0.0.1");
				HttpResponseMessage r = form == null ? await s_client.GetAsync(target)
					: await s_client.PostAsync(target, new FormUrlEncodedContent(form.m_fields));
				text = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
			finally { System.Threading.Interlocked.Decrement(ref s_inFlight); }
		}
		public void Dispose() { }
	}

	namespace SocialPlatforms
	{
		public interface ILeaderboard { string id { get; set; } }
		public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
	}

	public static class Social
	{
		class Board : SocialPlatforms.ILeaderboard { public string id { get; set; } }
		class User : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
		public static SocialPlatforms.ILocalUser localUser { get; } = new User();
		public static SocialPlatforms.ILeaderboard CreateLeaderboard() { return new Board(); }
	}
}
