// Stands in for the Unity engine: Projector, which projects a material (a blob shadow) from its transform; nothing
// is drawn, its object's place is what the game sets.
namespace UnityEngine
{
	public sealed class Projector : Behaviour
	{
	}
}
