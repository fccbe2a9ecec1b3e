// Stands in for NGUI (not in the tree): UITexture, a widget showing a whole texture (mainTexture).
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		if (mainTexture == null)
			return;
		int offset = verts.size;
		Rect full = new Rect(0f, 0f, 1f, 1f);
		Fill(verts, uvs, cols, full, full);
		if (onPostFill != null)
			onPostFill(this, offset, verts, uvs, cols);
	}
}
