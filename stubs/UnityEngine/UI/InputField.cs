// Stands in for the Unity engine: uGUI's InputField, a Selectable holding the text the player typed (null is kept
// as empty) and showing it in its Text component. No keyboard opens here.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[SerializeField]
		Text m_TextComponent;

		[SerializeField]
		string m_Text = string.Empty;

		protected InputField() { }

		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? string.Empty;
				if (m_TextComponent != null)
					m_TextComponent.text = m_Text;
			}
		}

		public Text textComponent
		{
			get { return m_TextComponent; }
		}
	}
}
