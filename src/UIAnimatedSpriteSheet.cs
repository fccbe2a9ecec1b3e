/*
 * Plays a grid sprite sheet cut from one atlas sprite by moving NGUI's outer UV rectangle to one
 * cell per frame. Awake records the full sprite's pixel rect and the cell size. UpdateSprite turns
 * the frame index into a column and row, and UpdateUVs writes that cell into the private mOuterUV
 * field through reflection and resizes the widget to it. OnFill draws with that rectangle, and
 * OnDisable puts the full sprite's UVs back.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("ELBERO/UI/UIAnimatedSpriteSheet")]
public sealed class UIAnimatedSpriteSheet : UIAbstractAnimatedSprite
{
	[SerializeField]
	public int sheetWidth = 1;
	[SerializeField]
	public int sheetHeight = 1;

	private Vector2 frame;
	private Rect originalUV;
	private Vector2 frameSize;
	private FieldInfo mOuterUVField;

	public override int NumTotalFrames
	{
		get { return sheetHeight * sheetWidth; }
	}

	/// <summary>
	/// Reads and writes UIBasicSprite's private mOuterUV by reflection, looking the field up only
	/// once.
	/// </summary>
	Rect OuterUV
	{
		get
		{
			if(mOuterUVField == null)
			{
				mOuterUVField = typeof(UIBasicSprite).GetField("mOuterUV", BindingFlags.Instance | BindingFlags.NonPublic);
			}

			return (Rect) mOuterUVField.GetValue(this);
		}
		set
		{
			if(mOuterUVField == null)
			{
				mOuterUVField = typeof(UIBasicSprite).GetField("mOuterUV", BindingFlags.Instance | BindingFlags.NonPublic);
			}

			mOuterUVField.SetValue(this, value);
		}
	}

	protected override void Awake()
	{
		UISpriteData sprite = atlas ? atlas.GetSprite(spriteName) : null;
		if(sprite != null)
		{
			originalUV = new Rect(sprite.x, sprite.y, sprite.width, sprite.height);
		}

		frame = Vector2.zero;
		frameSize = new Vector2((float) 1 / sheetWidth, (float) 1 / sheetHeight);

		base.Awake();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		UpdateSprite();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if(atlas && atlas.texture)
		{
			OuterUV = NGUIMath.ConvertToTexCoords(originalUV, atlas.texture.width, atlas.texture.height);
		}
		MarkAsChanged();
	}

	void UpdateUVs()
	{
		if(atlas && atlas.texture)
		{

			var pos = frame;

			pos.x = originalUV.x + pos.x * originalUV.width;
			pos.y = originalUV.y + (pos.y * originalUV.height);

			// Example: a 256x128 sprite on a 4x2 sheet gives 64x64 cells, and frame (0.25, 0.5)
			// starts 64 pixels along x and 64 along y from the rect's origin.
			Rect outerUV = new Rect(pos.x, pos.y, frameSize.x * originalUV.width, frameSize.y * originalUV.height);

			OuterUV = NGUIMath.ConvertToTexCoords(outerUV, atlas.texture.width, atlas.texture.height);
			width = (int) outerUV.width;
			height = (int) outerUV.height;

			MarkAsChanged();
		}
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		Texture tex = mainTexture;

		if(tex == null)
		{
			return;
		}

		if(mSprite == null)
		{
			mSprite = atlas.GetSprite(spriteName);
		}

		if(mSprite == null)
		{
			return;
		}

		int offset = verts.size;
		Fill(verts, uvs, cols, OuterUV, OuterUV);

		if(onPostFill != null)
		{
			onPostFill(this, offset, verts, uvs, cols);
		}
	}

	/// <summary>
	/// Forces WrapMode.Once and waits until play clears. It then restores the previous mode and
	/// calls onComplete.
	/// </summary>
	public IEnumerator PlayOnce(Action onComplete = null)
	{
		WrapMode prevMode = wrapeMode;
		wrapeMode = WrapMode.Once;

		Play();

		while(play)
		{
			yield return null;
		}

		wrapeMode = prevMode;
		if(onComplete != null)
		{
			onComplete();
		}
	}

	public void SetFrame(int frame)
	{
		// Example: with 12 frames, a request for frame 20 gives 11; with no frames it gives 0.
		currentFrame = Mathf.Clamp(frame, 0, Mathf.Max(NumTotalFrames - 1, 0));
		UpdateSprite();
	}

	protected override void UpdateSprite()
	{
		int f = currentFrame;
		int x = f % sheetWidth;
		// Example: sheetWidth 4 and frame 5 give column 1, row 1.
		int y = (f - x) / sheetWidth;
		frame.x = (float) x / sheetWidth;
		frame.y = (float) y / sheetHeight;

		UpdateUVs();
	}
}
