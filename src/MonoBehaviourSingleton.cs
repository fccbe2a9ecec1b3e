using UnityEngine;

/// <summary>
/// A component of which the scene holds one. The instance registers itself in Awake, so it is still found
/// after it deactivated itself; before that it is looked up among the active objects. Subclasses use OnAwake
/// and OnStart instead of Awake and Start.
/// </summary>
public abstract class MonoBehaviourSingleton<T> : CachedMonoBehaviour, ISingleton where T : MonoBehaviour, ISingleton
{
	private static T instance;

	/// <summary>
	/// The scene's instance, or null when there is none.
	/// </summary>
	public static T Instance
	{
		get
		{
			var found = Find();
			if (!found && !typeof(WeakMonoBehaviourSingleton<T>).IsAssignableFrom(typeof(T)))
				Debug.LogWarning("No instance of " + typeof(T).Name + " in the scene.");
			return found;
		}
	}

	/// <summary>
	/// The registered instance, else the first active one of the scene, else null.
	/// </summary>
	protected static T Find()
	{
		if (!instance)
			instance = FindObjectOfType<T>();
		return instance;
	}

	protected override void Awake()
	{
		base.Awake();
		if (!instance)
			instance = this as T;
		OnAwake();
	}

	private void Start()
	{
		OnStart();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
