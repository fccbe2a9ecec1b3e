/*
 * Returns the first camera in the list of active cameras whose culling mask includes the given
 * layer, or null when none does.
 */
using UnityEngine;

namespace elbeRo.UI
{
	public static class GUIUtility
	{
		/* Finds the camera rendering the given layer */
		public static Camera FindCameraForLayer(int layer)
		{
			// For example, layer 5 gives mask 32.
			var layerMask = 1 << layer;
			
			for (int i = 0; i < Camera.allCameras.Length; i++)
			{
				var camera = Camera.allCameras[i];
				if ((camera.cullingMask & layerMask) != 0)
				{
					return camera;
				}
			}

			return null;
		}
	}
}
