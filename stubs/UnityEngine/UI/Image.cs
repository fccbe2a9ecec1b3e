// Stands in for the Unity engine: uGUI's Image, a Graphic showing a Sprite. It keeps its sprite, type and fill
// amount; SetNativeSize sizes its rectangle to the sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		[SerializeField]
		Sprite m_Sprite;

		[SerializeField]
		Type m_Type = Type.Simple;

		[SerializeField]
		float m_FillAmount = 1f;

		protected Image() { }

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Type type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		/// <summary>How much of a Filled image shows, 0 to 1 (clamped, as in Unity).</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		/// <summary>The sprite's texture; without a sprite, the material's.</summary>
		public override Texture mainTexture
		{
			get
			{
				if (m_Sprite != null)
					return m_Sprite.texture;
				return material != null ? material.mainTexture : null;
			}
		}

		/// <summary>Anchors collapsed to a point and the size set to the sprite's, in pixels.</summary>
		public override void SetNativeSize()
		{
			if (m_Sprite == null || rectTransform == null)
				return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}
}
