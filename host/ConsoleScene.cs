// The developer console's part of the first scene: its object with the DeveloperConsole, as a scene holds it. The
// backslash key opens and closes it.
using PetHotel.Debugging;

namespace Host
{
	public static class ConsoleScene
	{
		public static void Build()
		{
			var console = Scene.Root("DeveloperConsole");
			Scene.Add<DeveloperConsole>(console);
			Scene.Activate(console);
		}
	}
}
