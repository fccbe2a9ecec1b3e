// Stands in for the Unity engine: a font asset. Nothing is drawn, so a font is a blank placeholder.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
