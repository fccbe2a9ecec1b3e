/// <summary>
/// Implemented by each pool
/// </summary>
public interface IObjectPool
{
    /// <summary>
    /// Accepts any object, so the parameter type does not limit what a pool receives.
    /// </summary>
    void Free(object obj);
}
