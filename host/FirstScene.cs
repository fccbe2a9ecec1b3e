// The host's part of opening the game's first scene: it creates the objects the scene holds, from the game's own
// classes, and fills their references as the scene would.
namespace Host
{
	public static class FirstScene
	{
		public static void Build()
		{
		}
	}
}
