/// <summary>
/// An object that is notified when it is returned to a pool.
/// </summary>
public interface IPoolObject
{
	void OnReturnedToPool();
}
