// Stands in for NGUI (not in the tree): UISprite, a widget showing one named sprite of an atlas.
using System;
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	/// <summary>The atlas entry of spriteName, looked up on demand; cleared when the atlas or name changes.</summary>
	[NonSerialized] protected UISpriteData mSprite;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlas = value;
				mSprite = null;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				mSprite = null;
				MarkAsChanged();
			}
		}
	}

	/// <summary>The atlas's texture.</summary>
	public override Texture mainTexture
	{
		get { return mAtlas != null ? mAtlas.texture : null; }
	}

	public override float pixelSize
	{
		get { return mAtlas != null ? mAtlas.pixelSize : 1f; }
	}

	/// <summary>The atlas entry named spriteName, or null.</summary>
	public UISpriteData GetAtlasSprite()
	{
		if (mSprite == null && mAtlas != null && !string.IsNullOrEmpty(mSpriteName))
			mSprite = mAtlas.GetSprite(mSpriteName);
		return mSprite;
	}

	/// <summary>
	/// Sizes the widget to the sprite's pixels (padding included, times pixelSize). A sliced or tiled sprite with
	/// a border keeps its size.
	/// </summary>
	public void MakePixelPerfect()
	{
		UISpriteData sd = GetAtlasSprite();
		if (sd == null || mainTexture == null)
			return;
		if (type == Type.Simple || type == Type.Filled || !sd.hasBorder)
		{
			width = Mathf.RoundToInt(pixelSize * (sd.width + sd.paddingLeft + sd.paddingRight));
			height = Mathf.RoundToInt(pixelSize * (sd.height + sd.paddingTop + sd.paddingBottom));
		}
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		Texture tex = mainTexture;
		UISpriteData sd = GetAtlasSprite();
		if (tex == null || sd == null)
			return;

		Rect outer = NGUIMath.ConvertToTexCoords(new Rect(sd.x, sd.y, sd.width, sd.height), tex.width, tex.height);
		Rect inner = NGUIMath.ConvertToTexCoords(new Rect(sd.x + sd.borderLeft, sd.y + sd.borderTop,
			sd.width - sd.borderLeft - sd.borderRight, sd.height - sd.borderTop - sd.borderBottom), tex.width, tex.height);
		int offset = verts.size;
		Fill(verts, uvs, cols, outer, inner);
		if (onPostFill != null)
			onPostFill(this, offset, verts, uvs, cols);
	}
}
