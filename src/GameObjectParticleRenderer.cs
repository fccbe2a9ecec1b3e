/*
 * Shows each live particle of the attached ParticleSystem as an instance of prefab. Each
 * LateUpdate reads up to 256 particles and creates instances through GameObjectPool until there is
 * one per particle. It then copies position, rotation about rotationAxis and size onto the first
 * particleCount instances and deactivates the rest. Instances are never released, so they are
 * reused when the particle count rises again.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ELBERO/Rendering/GameObjectParticleRenderer")]
[RequireComponent(typeof(ParticleSystem))]
public class GameObjectParticleRenderer : CachedMonoBehaviour
{
	public GameObject prefab;

	private ParticleSystem cachedParticleSystem;

	public Vector3 rotationAxis = Vector3.forward;

	private List<Transform> particleInstances = new List<Transform>();

	/// <summary>
	/// GetParticles copies no more than this array holds, so at most 256 particles get instances.
	/// </summary>
	private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[256];

	protected override void Awake()
	{
		base.Awake();
		cachedParticleSystem = GetComponent<ParticleSystem>();
	}

	private void LateUpdate()
	{
		int particleCount = cachedParticleSystem.GetParticles(particles);
		int count = particleInstances.Count;
		if (count < particleCount)
		{
			int missingCount = particleCount - count;
			for (int i = 0; i < missingCount; i++)
			{
				GameObject instance = GameObjectPool.Instantiate(prefab, cachedTransform, null, null, null);
				particleInstances.Add(instance.transform);
				count++;
			}
		}
		for (int j = 0; j < count; j++)
		{
			Transform instanceTransform = particleInstances[j];
			if (j < particleCount)
			{
				if (!instanceTransform.gameObject.IsActive())
				{
					instanceTransform.gameObject.SetActive(true);
				}
				ParticleSystem.Particle particle = particles[j];
				instanceTransform.position = particle.position;
				// A particle's rotation is a single angle in degrees, applied about rotationAxis.
				instanceTransform.rotation = Quaternion.AngleAxis(particle.rotation, rotationAxis);
				instanceTransform.localScale = Vector3.one * particles[j].size;
			}
			else if (instanceTransform.gameObject.IsActive())
			{
				instanceTransform.gameObject.SetActive(false);
			}
		}
	}
}
