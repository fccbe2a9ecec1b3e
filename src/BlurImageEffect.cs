/*
 * Passes the camera image through a half-resolution temporary texture, so the destination receives
 * a downsampled copy scaled back to full size.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Rendering/Effects/BlurImage")]
public class BlurImageEffect : MonoBehaviour {

	void OnRenderImage (RenderTexture source, RenderTexture dest) {
		var width = source.width/2;
		var height = source.height/2;
		
		RenderTexture buffer = RenderTexture.GetTemporary(width, height);
		Graphics.Blit(source, buffer);
		Graphics.Blit(buffer, dest);
		RenderTexture.ReleaseTemporary(buffer);
	}
}
