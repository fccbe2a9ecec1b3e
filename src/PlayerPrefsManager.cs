using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// Typed access to PlayerPrefs. Booleans are stored as 0 and 1; records are stored as the XML of their data
/// contract. Given a secret, an int is stored DES-encrypted as text. Every change sends a PlayerPrefsEvent
/// with its key.
/// </summary>
public static class PlayerPrefsManager
{
	private static readonly IEncryption encryption = new DESEncryption();

	public static bool GetBool(string key, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}

	/// <summary>
	/// The stored int; with a secret, the value stored by SetInt with the same secret. defaultValue when the
	/// key is missing or does not decrypt.
	/// </summary>
	public static int GetInt(string key, int defaultValue = 0, string secret = null)
	{
		if (secret == null)
			return PlayerPrefs.GetInt(key, defaultValue);
		string plainText;
		int value;
		if (encryption.TryDecrypt(PlayerPrefs.GetString(key, string.Empty), secret, out plainText)
			&& int.TryParse(plainText, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetInt(string key, int value, string secret = null)
	{
		if (secret == null)
			PlayerPrefs.SetInt(key, value);
		else
			PlayerPrefs.SetString(key, encryption.Encrypt(value.ToString(CultureInfo.InvariantCulture), secret));
		SendChanged(key);
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
		SendChanged(key);
	}

	/// <summary>
	/// The record stored under key, or defaultValue when there is none or it cannot be read.
	/// </summary>
	public static T GetObject<T>(string key, T defaultValue)
	{
		string xml = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(xml))
			return defaultValue;
		try
		{
			using (var reader = XmlReader.Create(new StringReader(xml)))
				return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
		}
		catch (Exception e)
		{
			Debug.LogException(e);
			return defaultValue;
		}
	}

	public static void SetObject<T>(string key, T value)
	{
		var xml = new StringBuilder();
		using (var writer = XmlWriter.Create(xml))
			new DataContractSerializer(typeof(T)).WriteObject(writer, value);
		PlayerPrefs.SetString(key, xml.ToString());
		SendChanged(key);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
		SendChanged(key);
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Writes the prefs to disk.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}

	private static void SendChanged(string key)
	{
		Singleton<EventSystem>.Instance.SendEvent<PlayerPrefsEvent>(e => e.Key = key);
	}
}
