// Stands in for NGUI (not in the tree): UIAtlas, a texture with named sprites cut out of it.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material mMaterial;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] float mPixelSize = 1f;

	/// <summary>The material's main texture, or null.</summary>
	public Texture texture
	{
		get { return mMaterial != null ? mMaterial.mainTexture : null; }
	}

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
	}

	public float pixelSize
	{
		get { return mPixelSize; }
	}

	/// <summary>The first sprite of that name, or null.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		for (int i = 0; i < mSprites.Count; i++)
		{
			UISpriteData sprite = mSprites[i];
			if (sprite != null && sprite.name == name)
				return sprite;
		}
		return null;
	}
}
