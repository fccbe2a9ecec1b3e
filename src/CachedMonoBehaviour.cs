using UnityEngine;

/// <summary>
/// Base of the studio's components: keeps the transform and game object after the first lookup, and tells
/// whether the application is shutting down, so OnDestroy handlers can skip work that would touch other
/// objects. OnDisable, OnDestroy and Update are left to the subclasses, which declare them themselves.
/// </summary>
public abstract class CachedMonoBehaviour : MonoBehaviour
{
	private Transform cachedTransformValue;
	private GameObject cachedGameObjectValue;

	/// <summary>
	/// Set once OnApplicationQuit was received; stays set until the application ends.
	/// </summary>
	public static bool IsApplicationShuttingDown { get; private set; }

	public Transform cachedTransform
	{
		get
		{
			if (!cachedTransformValue)
				cachedTransformValue = transform;
			return cachedTransformValue;
		}
	}

	public GameObject cachedGameObject
	{
		get
		{
			if (!cachedGameObjectValue)
				cachedGameObjectValue = gameObject;
			return cachedGameObjectValue;
		}
	}

	/// <summary>
	/// The transform as a RectTransform, or null on an object without one.
	/// </summary>
	public RectTransform cachedRectTransform
	{
		get { return cachedTransform as RectTransform; }
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnApplicationQuit()
	{
		IsApplicationShuttingDown = true;
	}
}
