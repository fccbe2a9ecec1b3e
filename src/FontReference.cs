/// <summary>
/// The font that stands in for a FontLocalization's font in one language.
/// </summary>
[System.Serializable]
public class FontReference
{
	public string language;

	public UIFont reference;
}
