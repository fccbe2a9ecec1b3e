/*
 * Reparents NGUI elements under a menu fetched by name from the MenuManager singleton, and places
 * an element at the screen spot of a world position. Both AttachToMenu overloads follow the same
 * steps. They look up the menu, parent the element under the first UIPanel found there (or the
 * menu itself) and reset its scale. Then they point any UIAnchor on it at the camera for its
 * layer. An unknown menu name destroys the element, and a missing manager leaves it untouched.
 * WorldToViewport maps a viewport point into local UI units.
 */
using UnityEngine;

using elbeRo.UI.Menu;

/// <summary>
/// UI extension methods
/// </summary>

[System.Obsolete("This will be removed sooner later, please don't use it anymore")]
public static class UIExtension
{
	public static void AttachToMenu(this UIBase uiElement, string menuName)
	{
		if(MonoBehaviourSingleton<MenuManager>.Instance)
		{
			Menu menu = MonoBehaviourSingleton<MenuManager>.Instance.GetMenu(menuName);
			if(menu)
			{
				GameObject parent = menu.gameObject;
				
				// GetComponentInChildren also checks the menu object itself and skips inactive
				// children.
				UIPanel panel = parent.GetComponentInChildren<UIPanel>();
				if(panel)
				{
					parent = panel.gameObject;
				}
				
				uiElement.transform.parent = parent.transform;
				// Assigning transform.parent keeps world scale, so local scale is reset to avoid
				// inheriting the parent's scale compensation.
				uiElement.transform.localScale = Vector3.one;
				
				Camera camera = NGUITools.FindCameraForLayer(uiElement.gameObject.layer);
				if(camera)
				{
					Camera modalCamera = null;
					
					Component cameraComponent = camera.GetComponent<Camera>();
					if(cameraComponent)
					{
						modalCamera = cameraComponent as Camera;
					}
					
					UIAnchor anchor = uiElement.GetComponent<UIAnchor>();
					if(anchor)
					{
						anchor.uiCamera = modalCamera;
					}
				}
			}
			else
			{
				// With delay 0 the object is removed later in the current frame, not immediately.
				GameObject.Destroy(uiElement.gameObject, 0f);
			}
		}
	}

	public static void AttachToMenu(this UIWidget uiElement, string menuName)
	{
		// With no manager, nothing happens and the element is not destroyed.
		if(!MonoBehaviourSingleton<MenuManager>.Instance) return;
		Menu menu = MonoBehaviourSingleton<MenuManager>.Instance.GetMenu(menuName);
		
		if(menu)
		{
			GameObject parent = menu.gameObject;
			
			UIPanel panel = parent.GetComponentInChildren<UIPanel>();
			if(panel)
			{
				parent = panel.gameObject;
			}
			
			uiElement.transform.parent = parent.transform;
			uiElement.transform.localScale = Vector3.one;
			
			Camera camera = NGUITools.FindCameraForLayer(uiElement.gameObject.layer);
			if(!camera) return;
			
			Camera modalCamera = (camera as Component).GetComponent<Camera>() as Camera;

			UIAnchor anchor = uiElement.GetComponent<UIAnchor>();
			if(anchor)
			{
				anchor.uiCamera = modalCamera;
			}
		}
		else
		{
			GameObject.Destroy(uiElement.gameObject, 0f);
		}
	}

	/// <summary>
	/// Worlds to viewport.
	/// </summary>
	/// <param name="uiElement">Ui element.</param>
	/// <param name="worldPosition">World position.</param>
	public static void WorldToViewport(this UIBase uiElement, Vector3 worldPosition)
	{
		// If no camera is tagged main, the overload below returns without moving the element.
		WorldToViewport(uiElement, worldPosition, Camera.main);
	}

	/// <summary>
	/// Worlds to viewport.
	/// </summary>
	/// <param name="uiElement">Ui element.</param>
	/// <param name="worldPosition">World position.</param>
	public static void WorldToViewport(this UIBase uiElement, Vector3 worldPosition, Camera camera)
	{
		if(!camera) return;

		// Example: 1920x1080 with activeHeight 720 gives aspect 1.778, halfWidth 640 and
		// halfHeight 360.
		float aspect = (float)UnityEngine.Screen.width/UnityEngine.Screen.height;
		float halfWidth = UIBase.Root.activeHeight * aspect * 0.5f;
		float halfHeight = UIBase.Root.activeHeight * 0.5f;

		Vector3 position = camera.WorldToViewportPoint(worldPosition);
		// Maps viewport 0..1 to -1..1 and drops depth. Example: (0.75, 0.5) becomes (0.5, 0),
		// which is (320, 0) with the sizes above.
		position = position * 2f - Vector3.one;
		position.z = 0f;
		position.x *= halfWidth;
		position.y *= halfHeight;

		// Written as a local position, the result matches the screen only when the parent's origin
		// sits at screen centre with unit scale.
		uiElement.cachedTransform.localPosition = position;
	}
}
