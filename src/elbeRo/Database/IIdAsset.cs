/*
 * Contract for an asset that exposes a read-only string Id.
 */
namespace elbeRo.Database
{
    public interface IIdAsset
    {
        string Id { get; }
    }
}
