/*
 * Animates through every atlas sprite whose name starts with prefix, or through all sprites when
 * prefix is empty, using the sorted name list as the frames.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class UIAnimatedSpritePrefix : UIAbstractAnimatedSprite
{
	public override int NumTotalFrames
	{
		get { return spriteNames.Count; }
	}

	public string prefix;
	List<string> spriteNames = new List<string>();

	protected override void Awake()
	{
		// Must run before base.Awake, which reads NumTotalFrames and calls UpdateSprite.
		RebuildSpriteList();
		base.Awake();
	}

	protected override void UpdateSprite()
	{
		if(spriteNames.Count == 0) return;
		spriteName = spriteNames[currentFrame];
		MakePixelPerfect();
	}

	private void RebuildSpriteList()
	{
		spriteNames.Clear();

		if(atlas != null)
		{
			List<UISpriteData> sprites = atlas.spriteList;
			int cnt = sprites.Count;
			for(int i = 0, imax = cnt; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];
				if(string.IsNullOrEmpty(prefix) || sprite.name.StartsWith(prefix))
				{
					spriteNames.Add(sprite.name);
				}
			}

			// Uses the default string sort, so frame10 comes before frame2.
			spriteNames.Sort();
		}
	}
}
