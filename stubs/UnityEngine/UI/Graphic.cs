// Stands in for the Unity engine: uGUI's Graphic, the base of what the UI draws. Nothing is drawn; it keeps the
// colour, material and raycast flag the game sets.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultUI;

		[SerializeField]
		Color m_Color = Color.white;

		[SerializeField]
		bool m_RaycastTarget = true;

		[SerializeField]
		Material m_Material;

		// What the canvas renderer's alpha would fade to; nothing reads it back.
		float m_CrossFadeAlpha = 1f;

		protected Graphic() { }

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		/// <summary>The material set on it, or the UI's shared default one.</summary>
		public virtual Material material
		{
			get
			{
				if (m_Material != null)
					return m_Material;
				if (s_DefaultUI == null)
					s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
				return s_DefaultUI;
			}
			set { m_Material = value; }
		}

		public virtual Texture mainTexture { get { return null; } }

		/// <summary>Fades the drawn alpha (not the colour); with nothing drawn, the fade ends at once.</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			m_CrossFadeAlpha = alpha;
		}

		/// <summary>Sizes the rectangle to the graphic's own size; a plain Graphic has none.</summary>
		public virtual void SetNativeSize() { }
	}
}
