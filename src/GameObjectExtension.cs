/*
 * GameObject helpers for the hierarchy, audio, screen mapping, bounds and destruction. Most walk
 * the object and all its descendants, inactive ones included, through GetComponentsInChildren, and
 * act on or return what they find. The includeInactive overloads of GetComponentInChildren instead
 * search breadth-first, testing each node through the Component overloads. PlaySound reuses or
 * adds an AudioSource, WorldToViewport maps into a UI space sized by the UI root's height,
 * GetLocalBounds merges mesh bounds into the object's own space, and the Destroy overloads notify
 * the hierarchy before destroying in play mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public static class GameObjectExtension
{
	/// <summary>
	/// Sets enabled on every Collider in the subtree, including colliders on inactive objects.
	/// </summary>
	public static void EnableColliders(this GameObject gameObject, bool enable)
	{
		Collider[] cs = gameObject.GetComponentsInChildren<Collider>(true);
		for (int i = 0, icount = cs.Length; i < icount; ++i)
		{
			cs[i].enabled = enable;
		}
	}

	public static void SetLayer(this GameObject gameObject, int layer, bool includeChildren = true)
	{
		gameObject.layer = layer;

		// The root was set above; with includeChildren true ForEach applies the layer to every
		// descendant as well, otherwise only the root changes.
		if (includeChildren)
		{
			gameObject.ForEach(g => { g.layer = layer; });
		}
	}

	public delegate void GameObjectDelegate(GameObject gameObject);

	/// <summary>
	/// Calls the delegate on the root, then on the GameObject of each Transform found under it,
	/// inactive ones included.
	/// </summary>
	public static void ForEach(this GameObject gameObject, GameObjectDelegate gameObjectDelegate)
	{
		gameObjectDelegate(gameObject);
		
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>(true);
		for (int i = 0, icount = transforms.Length; i < icount; ++i)
		{
			gameObjectDelegate(transforms[i].gameObject);
		}
	}

	/// <summary>
	/// Invokes the callback for each T in the subtree, inactive objects included, in Unity's search
	/// order.
	/// </summary>
	public static void ForEachComponent<T>(this GameObject gameObject, Action<T> callback) where T : Component
	{
		var components = gameObject.GetComponentsInChildren<T>(true);
		int count = components.Length;
		for (int i = 0; i < count; i++)
		{
			callback(components[i]);
		}
	}
	
	/// <summary>
	/// Returns the first object in the subtree, root included, whose name equals name under the
	/// comparison (case-insensitive ordinal by default), or null.
	/// </summary>
	public static GameObject FindChildWithName(this GameObject gameObject, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
	{
		var transforms = gameObject.GetComponentsInChildren<Transform>(true);
		int count = transforms.Length;
		for (int i = 0; i < count; ++i)
		{
			var t = transforms[i];
			if (t.gameObject.name.Equals(name, comparison))
			{
				return t.gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// Collects every object in the subtree whose name contains name; an empty array when nothing
	/// matches.
	/// </summary>
	public static GameObject[] FindChilds(this GameObject gameObject, string name, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
	{
		List<GameObject> comps = new List<GameObject>();
		
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>(true);
		int count = transforms.Length;
		for (int i = 0; i < count; ++i)
		{
			var t = transforms[i];
			if (t.gameObject.name.Contains(name, comparison))
			{
				comps.Add(t.gameObject);
			}
		}
        return comps.ToArray();
	}


	/// <summary>
	/// Sends the message to each T in the subtree; a null param uses the parameterless SendMessage,
	/// and DontRequireReceiver keeps objects without a matching method from logging an error.
	/// </summary>
	public static void SendMessage<T>(this GameObject gameObject, string message, object param = null) where T : MonoBehaviour
	{
		var components = gameObject.GetComponentsInChildren<T>(true);
		var count = components.Length;
		for (int i = 0; i < count; i++)
		{
			if (param != null)
				components[i].SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
			else
				components[i].SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Checks the object itself, then each parent up to the root, stopping at the first T found;
	/// null if none.
	/// </summary>
	public static T GetComponentInParents<T>(this GameObject gameObject) where T : Component
	{
		var component = gameObject.GetComponent<T>();
		if (component == null)
		{
			var tmp = gameObject.transform.parent;
			while (tmp != null && component == null)
			{
				component = tmp.gameObject.GetComponent<T>();
				tmp = tmp.parent;
			}
		}
		return component;
	}

	public static T GetComponentInChildren<T>(this GameObject gameObject, bool includeInactive) where T : Component
	{
		if (!includeInactive)
		{
			return gameObject.GetComponentInChildren<T>();
		}
		
		// Breadth-first, so every object at one depth is checked before any deeper one and the
		// nearest match wins; each node is tested through the Component overload, which looks only
		// at that node's own GameObject.
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(gameObject.transform);
		
		while (queue.Count > 0)
		{
			Transform child = queue.Dequeue();
			
			var comp = child.GetComponent<T>(true);
			// Unity's object truthiness treats destroyed components as absent.
			if (comp)
			{
				return comp;
			}
			
			int count = child.childCount;
			for(int i = 0; i < count; i++)
			{
				queue.Enqueue(child.GetChild(i));
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same breadth-first search, with the component type given at runtime.
	/// </summary>
	public static Component GetComponentInChildren(this GameObject gameObject, Type type, bool includeInactive)
	{
		if(!includeInactive)
		{
			return gameObject.GetComponentInChildren(type);
		}
		
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(gameObject.transform);
		
		while (queue.Count > 0)
		{
			Transform child = queue.Dequeue();
			
			var comp = child.GetComponent(type, true);
			if (comp)
			{
				return comp;
			}

			int count = child.childCount;
			for(int i = 0; i < count; i++)
			{
				queue.Enqueue(child.GetChild(i));
			}
		}
		return null;
	}

	/// <summary>
	/// Uses source when given, else the object's own AudioSource, adding one if missing. Volume
	/// changes only when positive, so the default -1 keeps the current volume. Play is not called
	/// when the source is disabled or already playing.
	/// </summary>
	public static AudioSource PlaySound(this GameObject gameObject, AudioClip clip, AudioSource source = null, float volume = -1f, bool loop = false)
	{
		var audioSource = source;

		if (!source)
		{
			// Unity's null override is respected here, so a missing AudioSource is added.
			audioSource = gameObject.GetComponent<AudioSource>();
			if (!audioSource) audioSource = gameObject.AddComponent<AudioSource>();
		}

		if (audioSource)
		{
			audioSource.clip = clip;
			audioSource.loop = loop;

			if (volume > 0.0f)
			{
				audioSource.volume = volume;
			}
			
			if (audioSource.enabled && !audioSource.isPlaying)
			{
				audioSource.Play();
			}
		}

		return audioSource;
	}

	/// <summary>
	/// Stops only an AudioSource on this object itself, not one on a child or one passed separately
	/// to PlaySound.
	/// </summary>
	public static void StopSound(this GameObject gameObject)
	{
		var audioSource = gameObject.GetComponent<AudioSource>();
		
		if (audioSource)
		{
			audioSource.Stop();
		}
	}

	/// <summary>
	/// A plain static method, not an extension; the result is in UI units centered on the screen,
	/// with z set to 0.
	/// </summary>
	public static Vector3 WorldToViewport(Vector3 worldPosition, Camera camera = null)
	{
		// if camera is null assume main camera
		if (!camera)
		{
			camera = Camera.main;
		}
		
		// accounts for the aspect ratio of the screen and the constant height of the UI Root.
		float halfWidth = UIBase.Root.activeHeight * ((float)Screen.width / (float)Screen.height) * 0.5f;
		float halfHeight = UIBase.Root.activeHeight * 0.5f;
		
		// convert Viewport Space to Normalized Viewport Space Positions 0 to 1 where (0.5, 0.5) is in the center of the screen.
		// We need positions in valid ranges [-1, 1] to be able to shift to UI Screen Space.
		Vector3 viewportPos = camera.WorldToViewportPoint(worldPosition);
		// E.g. activeHeight 1080 at 1920x1080 gives halves 960 and 540; viewport (0.75, 0.5)
		// becomes (0.5, 0), then (480, 0).
		viewportPos =  (viewportPos * 2.0f) - Vector3.one;
		viewportPos.z = 0.0f;
		viewportPos.x *= halfWidth;
		viewportPos.y *= halfHeight;
		
		return viewportPos;
	}
	
	/// <summary>
	/// True only when the object and every parent are active.
	/// </summary>
	public static bool IsActive(this GameObject gameObject)
	{
		// unity adds a check for gameObject.activeSelf as well when using gameObject.activeInHierarchy
		return gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Accepts any class type, so interfaces implemented by components can be queried; this
	/// overload uses Unity's default of skipping inactive objects.
	/// </summary>
	public static T[] GetInterfacesInChildren<T>(this GameObject go) where T : class
	{
		return go.GetComponentsInChildren<T>();
	}

	public static T[] GetInterfacesInChildren<T>(this GameObject go, bool includeInactive) where T : class
	{
		return go.GetComponentsInChildren<T>(includeInactive);
	}

	/// <summary>
	/// Hands each matching GameObject to GameObjectPool instead of destroying it; if the root
	/// itself holds a T it is pooled too, and inactive objects are skipped by default.
	/// </summary>
	public static void ClearChildren<T>(this GameObject gameObject, bool includeInactive = false) where T : Component
	{
		var views = gameObject.GetComponentsInChildren<T>(includeInactive);
		int count = views.Length;
		for (int i = 0; i < count; ++i)
			GameObjectPool.ReturnToPool(views[i].gameObject);
	}

	public static void Destroy(this GameObject obj)
	{
		if (Application.isPlaying)
		{
			// The object and its descendants receive OnParentBeingDestroyed before Destroy, which
			// takes effect at the end of the frame; in edit mode DestroyImmediate runs at once and
			// no message is sent.
			obj.BroadcastMessage("OnParentBeingDestroyed", obj, SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(obj);
		}
		else
		{
			UnityEngine.Object.DestroyImmediate(obj); // use only in editor code
		}
	}

	public static void Destroy(this GameObject obj, float time)
	{
		if (Application.isPlaying)
		{
			obj.BroadcastMessage("OnParentBeingDestroyed", obj, SendMessageOptions.DontRequireReceiver);
			// The message goes out now while destruction is delayed by time seconds; in edit mode
			// time is ignored.
			UnityEngine.Object.Destroy(obj, time);
		}
		else
		{
			UnityEngine.Object.DestroyImmediate(obj); // use only in editor code
		}
	}
	
	/// <summary>
	/// This and the next two pass the object's world position and layer on to Vector3 extensions of
	/// the same name.
	/// </summary>
	public static Vector3 WorldToScreenPoint(this GameObject gameObject)
	{
		return gameObject.transform.position.WorldToScreenPoint(gameObject.layer);
	}
	
	public static Vector3 WorldToViewportPoint(this GameObject gameObject)
	{
		return gameObject.transform.position.WorldToViewportPoint(gameObject.layer);
	}
	
	public static Vector3 WorldToPointOnRectTransform(this GameObject gameObject, RectTransform rectTransform)
	{
		return gameObject.transform.position.WorldToPointOnRectTransform(gameObject.layer, rectTransform);
	}
	
	/// <summary>
	/// Merges the mesh bounds of every enabled renderer, the root's included, into one box in this
	/// object's local space. The box starts at the origin with zero size, so it always contains
	/// (0,0,0); with no usable mesh it stays zero. Renderers on inactive objects and those lacking
	/// a MeshFilter or mesh are skipped.
	/// </summary>
	public static Bounds GetLocalBounds(this GameObject gameObject)
	{
		var bounds = new Bounds(Vector3.zero, Vector3.zero);
		
		var renderers = gameObject.GetComponentsInChildren<Renderer>();
		int rcount = renderers.Length;
		for (int i = 0; i < rcount; ++i)
		{
			var renderer = renderers[i];

			if (!renderer.enabled) continue;
				
			var meshFilter = renderer.GetComponent<MeshFilter>();
				
			if (!meshFilter) continue;

			var sharedMesh = meshFilter.sharedMesh;

			if (!sharedMesh) continue;

			var localBounds = sharedMesh.bounds;
			Vector3 localMin = localBounds.min;
			Vector3 localMax = localBounds.max;

			// build matrix to obtain bounds in local space
			Matrix4x4 globalToLocal = gameObject.transform.worldToLocalMatrix * meshFilter.transform.localToWorldMatrix;

			// All eight corners are transformed because under rotation any corner can become an
			// extreme; transforming only min and max would give too small a box.
			Vector3 p0 = globalToLocal.MultiplyPoint(new Vector3(localMin.x, localMin.y, localMin.z));
			Vector3 p1 = globalToLocal.MultiplyPoint(new Vector3(localMin.x, localMin.y, localMax.z));
			Vector3 p2 = globalToLocal.MultiplyPoint(new Vector3(localMin.x, localMax.y, localMin.z));
			Vector3 p3 = globalToLocal.MultiplyPoint(new Vector3(localMin.x, localMax.y, localMax.z));
			Vector3 p4 = globalToLocal.MultiplyPoint(new Vector3(localMax.x, localMin.y, localMin.z));
			Vector3 p5 = globalToLocal.MultiplyPoint(new Vector3(localMax.x, localMin.y, localMax.z));
			Vector3 p6 = globalToLocal.MultiplyPoint(new Vector3(localMax.x, localMax.y, localMin.z));
			Vector3 p7 = globalToLocal.MultiplyPoint(new Vector3(localMax.x, localMax.y, localMax.z));
				
			bounds.Encapsulate(p0);
			bounds.Encapsulate(p1);
			bounds.Encapsulate(p2);
			bounds.Encapsulate(p3);
			bounds.Encapsulate(p4);
			bounds.Encapsulate(p5);
			bounds.Encapsulate(p6);
			bounds.Encapsulate(p7);
		}
		
		return bounds;
	}
	
	public static Vector3 GetWorldCenter(this GameObject gameObject)
	{
		// Because the bounds include the origin, this center can lie between the pivot and the
		// meshes.
		return gameObject.transform.TransformPoint(gameObject.GetLocalBounds().center);
	}
	
	public static void SetInteractable(this GameObject gameObject, bool interactable)
	{
		// Sets Interactable on every UGUIEventListener in the subtree, inactive ones included.
		var listeners = gameObject.GetComponentsInChildren<elbeRo.UI.UGUI.UGUIEventListener>(true);
		foreach ( var l in listeners )
		{
			l.Interactable = interactable;
		}
	}
}
