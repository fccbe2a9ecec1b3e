/// <summary>
/// An NGUI font and the fonts it is replaced by in the languages listed.
/// </summary>
[System.Serializable]
public class FontLocalization
{
	public UIFont font;

	public FontReference[] replacements = new FontReference[0];
}
