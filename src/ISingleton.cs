/// <summary>
/// Marks a class of which one instance is reached through a static Instance.
/// </summary>
public interface ISingleton
{
}

// The studio library's interfaces namespace; AbstractMenuSingleton imports it, and ISingleton is reached
// from the global namespace by every caller.
namespace elbeRo.Interfaces
{
}
