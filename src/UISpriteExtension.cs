/*
 * Sizes NGUI sprites from their atlas data. The keepScale path and ApplyRatio both compute the
 * atlas sprite's size plus padding, times pixelSize, rounded up to even numbers. The keepScale
 * path sets both dimensions from that size, while ApplyRatio keeps the current height and fits
 * only the width to its aspect. Sliced or tiled sprites with a border are left unchanged by both.
 * ApplySprite sets atlas, name and colour, then runs these steps in that order.
 */
using UnityEngine;


public static class UISpriteExtension 
{
	public static void MakePixelPerfect(this UISprite sprite, bool keepScale = false)
	{
		// Without keepScale, the work goes to the sprite's own MakePixelPerfect.
		if(!keepScale)
		{
			sprite.MakePixelPerfect();
			return;
		}
		
		UISpriteData sd = sprite.GetAtlasSprite();
		if (sd == null) return;
		Texture tex = sprite.mainTexture;
		if (tex == null) return;

		if (sprite.type == UIBasicSprite.Type.Simple || sprite.type == UIBasicSprite.Type.Filled || !sd.hasBorder)
		{
			if (tex != null)
			{
				int w = Mathf.RoundToInt(sprite.pixelSize * (sd.width + sd.paddingLeft + sd.paddingRight));
				int h = Mathf.RoundToInt(sprite.pixelSize * (sd.height + sd.paddingTop + sd.paddingBottom));
				
				// Odd sizes are bumped up by one. Example: pixelSize 1, width 15, no padding gives
				// 15, which becomes 16.
				if ((w & 1) == 1) ++w;
				if ((h & 1) == 1) ++h;

				sprite.width = w;
				sprite.height = h;
			}
		}
	}

	public static void ApplyRatio(this UISprite sprite)
	{
		UISpriteData sd = sprite.GetAtlasSprite();
		
		if (sd == null) return;
		
		Texture tex = sprite.mainTexture;
		if (tex == null) return;
		
		if (sprite.type == UIBasicSprite.Type.Simple || sprite.type == UIBasicSprite.Type.Filled || !sd.hasBorder)
		{
			if (tex != null)
			{
				int w = Mathf.RoundToInt(sprite.pixelSize * (sd.width + sd.paddingLeft + sd.paddingRight));
				int h = Mathf.RoundToInt(sprite.pixelSize * (sd.height + sd.paddingTop + sd.paddingBottom));
				
				if ((w & 1) == 1) ++w;
				if ((h & 1) == 1) ++h;

				// Example: a 64x32 source gives ratio 2, so height 50 yields width 100. FloorToInt
				// truncates, so height 33 at ratio 1.5 gives 49.
				float ratio = (float)w/h;
				sprite.width = Mathf.FloorToInt(sprite.height * ratio);
			}
		}
	}

	public static void ApplySerializedSprite(this UISprite sprite, SerializedSprite serializedSprite, bool makePixelPerfect = true, bool keepRatio = false)
	{
		if(serializedSprite != null)
		{
			sprite.ApplySprite(serializedSprite.atlas, serializedSprite.spriteName, serializedSprite.color, makePixelPerfect, keepRatio);
		}
		else
		{
			// A null input only logs a warning and leaves the sprite unchanged.
			Debug.LogWarning("ApplySerializedSprite: serializedSprite is null!", sprite);
		}
	}

	public static void ApplySprite(this UISprite sprite, UIAtlas atlas, string spriteName, Color color, bool makePixelPerfect = true, bool keepRatio = false)
	{
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.color = color;
		
		if(makePixelPerfect)
		{
			sprite.MakePixelPerfect(true);
		}

		// This runs after the pixel-perfect step, so ApplyRatio reads the height that step set.
		if(keepRatio)
		{
			sprite.ApplyRatio();
		}
	}
}
