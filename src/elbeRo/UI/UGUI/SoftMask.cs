/*
 * Sets up a soft alpha mask for every UI Graphic under this object. It gives them a shared
 * material from the UI/SoftMask shader and publishes the cutoff, clip rectangle and mask texture
 * as global shader values. The work runs once in Start and can be rerun from the context menu.
 */
using UnityEngine;

namespace elbeRo.UI.UGUI{
using UI = UnityEngine.UI;

[ExecuteInEditMode]
public class SoftMask : CachedMonoBehaviour {

	[SerializeField]private RectTransform clipArea;
	[SerializeField]private Texture alphaMask;
	[SerializeField, Range(0,1)]private float cutOff;
	
	private UI.Graphic[] graphics;

	private Vector4 clipVector;
	private Rect clipRect;

	private Material softMaskMaterial;

	[ContextMenu("UpdateManually")]
	private void Start()
	{
		if (clipArea == null)
		{
			clipArea = cachedRectTransform;
		}



		// マテリアル作成
		softMaskMaterial = new Material(UnityEngine.Shader.Find("UI/SoftMask"));

        // 子供を含めた全Graphicsコンポーネントを取得する
        graphics = GetComponentsInChildren<UI.Graphic>(true);
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].material  = softMaskMaterial;
        }

		// クリップ開始地点を取得
		clipRect = clipArea.rect;

		// 0,0起点に変更し、1-0の値に抑える
		clipVector.Set(-clipRect.x / clipRect.width, -clipRect.y / clipRect.height, 1.0f / clipRect.width, 1.0f / clipRect.height);

		// 値を受け取り
		Shader.SetGlobalFloat("_SoftAlphaCutOff", cutOff);
		// The vector maps local coordinates to 0-1 as offset plus p times 1/size. For example, x
		// -50 and width 100 give (0.5, 0.01), so -50 maps to 0 and 50 maps to 1.
		Shader.SetGlobalVector("_SoftAlphaClipRange", clipVector);
		Shader.SetGlobalTexture("_SoftAlphaMask", alphaMask);
	}
	
	void Update ()
	{
	}
}
}
