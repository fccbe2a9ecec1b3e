namespace elbeRo.StaticHelper
{
	/// <summary>
	/// Quality switches the game sets for the device and effects read every frame.
	/// </summary>
	public static class GameQualitySettings
	{
		/// <summary>
		/// Whether reflections are rendered live (GenerateReflectionCubemap); off, the static cubemap stays.
		/// </summary>
		public static bool realtimeReflection = true;

		/// <summary>
		/// The size in pixels of a live reflection cubemap's faces, for components that leave it to the settings.
		/// </summary>
		public static int realtimeReflectionQuality = 128;
	}
}
