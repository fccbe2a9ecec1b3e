// Stands in for the Unity engine: uGUI's Text, a Graphic showing a string. It keeps the string (null is kept as
// empty, as in Unity) and the colour; nothing is laid out or drawn.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = string.Empty;

		protected Text() { }

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
