/*
 * Sizes UI Images from their sprites. MakePixelPerfect sets native size and, when keepScale is
 * true, then sets the size to the sprite's pixel rectangle rounded up to even numbers. ApplyRatio
 * keeps the current height and derives the width from the sprite's aspect ratio. ApplySprite
 * assigns a sprite and runs either step or both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	public static class ImageExtension
	{
		public static void MakePixelPerfect(this Image image, bool keepScale = false)
		{
			image.SetNativeSize();
			if (!keepScale)
			{
				image.SetNativeSize();
			}
			else
			{
				var spriteLocal = image.sprite;
				if (spriteLocal == null) return;
			
				var textureLocal = image.mainTexture;
				if (textureLocal == null) return;
				
				// Only simple or filled images, or sprites with no border, are resized; sliced or
				// tiled images with borders keep their native size.
				if (image.type == Image.Type.Simple || image.type == Image.Type.Filled || spriteLocal.border.sqrMagnitude == 0f)
				{
					if (textureLocal != null)
					{
						// E.g. a 101 x 64 sprite rect gives a size of 102 x 64.
						var spriteW = Mathf.RoundToInt(spriteLocal.rect.width);
						var spriteH = Mathf.RoundToInt(spriteLocal.rect.height);
						
						// Add odd pixel at the end
						if ((spriteW & 1) == 1) ++spriteW;
						if ((spriteH & 1) == 1) ++spriteH;
						
						image.rectTransform.sizeDelta = new Vector2(spriteW, spriteH);
					}
				}
			}
		}
		
		public static void ApplyRatio(this Image image)
		{
			var spriteLocal = image.sprite;
			if (spriteLocal == null) return;

			var textureLocal = image.mainTexture;
			if (textureLocal == null) return;
			
			if (image.type == Image.Type.Simple || image.type == Image.Type.Filled || spriteLocal.border.sqrMagnitude == 0f)
			{
				if (textureLocal != null)
				{
					var spriteW = Mathf.RoundToInt(spriteLocal.rect.width);
					var spriteH = Mathf.RoundToInt(spriteLocal.rect.height);
					
					// Add odd pixel at the end
					if ((spriteW & 1) == 1) ++spriteW;
					if ((spriteH & 1) == 1) ++spriteH;
					
					// E.g. a 200 x 100 sprite with sizeDelta.y 50 gives ratio 2 and sizeDelta
					// (100, 50).
					var ratio = (float)spriteW / spriteH;
					var height = Mathf.FloorToInt(image.rectTransform.sizeDelta.y * ratio);
					image.rectTransform.sizeDelta = new Vector2(height, image.rectTransform.sizeDelta.y);
				}
			}
		}

		public static void ApplySprite(this Image image, Sprite sprite, bool makePixelPerfect = true, bool keepRatio = false)
		{
			image.sprite = sprite;

			// Pixel-perfect sizing runs first; keepRatio then replaces the width using the
			// resulting height, so the ratio step decides the width.
			if (makePixelPerfect)
			{
				MakePixelPerfect(image, true);
			}
			
			if (keepRatio)
			{
				ApplyRatio(image);
			}
		}
	}
}
