// Stands in for NGUI (not in the tree): UIBasicSprite, the base of sprites and textures: the sprite type, the
// pixel size, and Fill, which adds one quad over the widget's rect with the given texture coordinates.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	[SerializeField] Type mType = Type.Simple;

	/// <summary>The texture coordinates of the last fill. Private: the game reaches it by reflection.</summary>
	Rect mOuterUV = new Rect(0f, 0f, 1f, 1f);

	public virtual Type type
	{
		get { return mType; }
	}

	/// <summary>Pixels per unit of the source art; 1 unless an atlas says otherwise.</summary>
	public virtual float pixelSize
	{
		get { return 1f; }
	}

	/// <summary>
	/// Adds one quad over the widget's rect in the widget's colour, mapped to outer (texture coordinates). The
	/// inner rect of a sliced sprite is not built: nothing is drawn here.
	/// </summary>
	protected void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols, Rect outer, Rect inner)
	{
		mOuterUV = outer;
		Rect r = LocalRect();
		verts.Add(new Vector3(r.xMin, r.yMin, 0f));
		verts.Add(new Vector3(r.xMin, r.yMax, 0f));
		verts.Add(new Vector3(r.xMax, r.yMax, 0f));
		verts.Add(new Vector3(r.xMax, r.yMin, 0f));
		uvs.Add(new Vector2(outer.xMin, outer.yMin));
		uvs.Add(new Vector2(outer.xMin, outer.yMax));
		uvs.Add(new Vector2(outer.xMax, outer.yMax));
		uvs.Add(new Vector2(outer.xMax, outer.yMin));
		Color c = color;
		for (int i = 0; i < 4; i++)
			cols.Add(c);
	}
}
