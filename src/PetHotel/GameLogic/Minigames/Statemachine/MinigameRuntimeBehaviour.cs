/*
 * Hosts a minigame runtime on a Unity component: Initialize builds and starts it, Update advances
 * it every frame, and destruction disposes it unless the application is shutting down.
 */
using UnityEngine;
using elbeRo;

namespace PetHotel.GameLogic.Minigames.Statemachine
{
	[AddComponentMenu("")]
	public sealed class MinigameRuntimeBehaviour : CachedMonoBehaviour
	{
		public MinigameRuntime Runtime { get { return runtime; } }
		MinigameRuntime runtime;

		public MinigameRuntime Initialize(MinigameSettings minigame, IMinigameTarget target)
		{
			runtime = new MinigameRuntime(minigame, target);
			runtime.Start();
			return runtime;
		}

		void OnDestroy()
		{
			if (!IsApplicationShuttingDown)
			{
				if (runtime != null)
					runtime.Dispose();
			}
		}

		void Update()
		{
			if (runtime != null)
				runtime.Update();
		}
	}
}
