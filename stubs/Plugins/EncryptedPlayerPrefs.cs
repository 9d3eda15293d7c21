// Stand-in for the EncryptedPlayerPrefs script: ints kept in PlayerPrefs under a derived key, with a
// check value beside them, so that a value changed by hand reads as the default.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	const string Salt = "bd3p-shotduel";

	static string Hash(string s)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] h = md5.ComputeHash(Encoding.UTF8.GetBytes(s + Salt));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in h) sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}

	public static void SetInt(string key, int value)
	{
		string k = Hash(key);
		PlayerPrefs.SetString(k, value.ToString());
		PlayerPrefs.SetString(k + "_check", Hash(k + value));
	}

	public static int GetInt(string key, int defaultValue)
	{
		string k = Hash(key);
		if (!PlayerPrefs.HasKey(k)) return defaultValue;
		string v = PlayerPrefs.GetString(k);
		int value;
		if (!int.TryParse(v, out value) || PlayerPrefs.GetString(k + "_check") != Hash(k + value)) return defaultValue;
		return value;
	}
}
