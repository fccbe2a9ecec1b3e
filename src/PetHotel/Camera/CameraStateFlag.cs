using System;

namespace PetHotel.Camera
{
	/// <summary>
	/// The different flags for the <see cref="CameraState"/>
	/// </summary>
	[Flags]
	public enum CameraStateFlag
	{
		/// <summary>
		/// Sets that the camera should react to user input and move / zoom accordingly.
		/// </summary>
		UseInput = 1 << 0,	// 1

		/// <summary>
		/// Sets that the camera should process user input. This flag is on any time <code>UseInput</code> is set. If a new controller
		/// is defined that should control the camera it should clear the <code>UseInput</code> and set <code>Update</code> to true.
		/// Raycasting etc in cameras will only be active when the <code>UseInput</code> aspect is set and will be suspended if
		/// the <code>Update</code> flag is set to true.
		/// </summary>
		Update = 1 << 1,	// 2

		/// <summary>
		/// Sets if the current state allows the use of external controllers.
		/// </summary>
		ExternallyControlled = 1 << 2,	// 4

		/// <summary>
		/// Restricts user camera movement (eg zoom)
		/// </summary>
		Restrict = 1 << 3,		// 8

		/// <summary>
		/// Set while an animal is in view.
		/// </summary>
		AnimalVisible = 1 << 4,	// 16
	}
}
