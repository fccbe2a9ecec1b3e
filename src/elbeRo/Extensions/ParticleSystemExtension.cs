using UnityEngine;

namespace elbeRo.Extensions
{
	public static class ParticleSystemExtension
	{
		/// <summary>
		/// Turns the system's emission on or off (particles already out live on); it does not start or stop playing.
		/// </summary>
		public static void EnableEmission(this ParticleSystem particleSystem, bool enable)
		{
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = enable;
		}

		/// <summary>
		/// Plays the system once more from its start, with its children when withChildren is set, even while it
		/// is still playing.
		/// </summary>
		public static void PlayOneShot(this ParticleSystem particleSystem, bool withChildren)
		{
			particleSystem.Stop(withChildren);
			particleSystem.Play(withChildren);
		}
	}
}
