using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How a LocalizationAsset picks its language: the system language when Automatic, else DefaultLanguage; an
/// ignored language shows the default one. Language names are SystemLanguage names ("English", "German").
/// </summary>
[System.Serializable]
public class LocalizationSettings
{
	#region Serialized Members

	[SerializeField]
	private bool automatic = true;

	[SerializeField]
	private string defaultLanguage = "English";

	[SerializeField]
	private List<string> ignoredLanguages = new List<string>();

	[SerializeField]
	private FontLocalization[] languageFontMapping = new FontLocalization[0];

	#endregion

	#region Properies

	public bool Automatic
	{
		get { return automatic; }
	}

	public string DefaultLanguage
	{
		get { return defaultLanguage; }
	}

	public List<string> IgnoredLanguages
	{
		get { return ignoredLanguages; }
	}

	/// <summary>
	/// The NGUI fonts that hand over to another font for some languages.
	/// </summary>
	public FontLocalization[] LanguageFontMapping
	{
		get { return languageFontMapping; }
	}

	#endregion
}
