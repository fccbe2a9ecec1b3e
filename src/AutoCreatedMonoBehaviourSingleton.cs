using UnityEngine;

/// <summary>
/// A scene singleton that creates its own object, kept across scene loads, on first access. None is created
/// while the application shuts down.
/// </summary>
public abstract class AutoCreatedMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour, ISingleton
{
	public static new T Instance
	{
		get
		{
			var existing = Find();
			if (!existing && !IsApplicationShuttingDown)
			{
				var go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				existing = go.AddComponent<T>();
			}
			return existing;
		}
	}
}
