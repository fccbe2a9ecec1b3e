/*
 * Contract for objects that expose a float RandomWeight value.
 */
namespace elbeRo
{
    public interface IHasRandomWeight
    {
        float RandomWeight { get; }
    }
}
