/// <summary>
/// A scene singleton that may be missing: Instance is null without a warning when the scene holds none.
/// </summary>
public abstract class WeakMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T> where T : UnityEngine.MonoBehaviour, ISingleton
{
}
