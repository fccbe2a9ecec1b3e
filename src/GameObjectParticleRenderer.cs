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

	private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[256];

	protected override void Awake()
	{
		base.Awake();
		cachedParticleSystem = GetComponent<ParticleSystem>();
	}

	private void LateUpdate()
	{
		// Instances are only added, never destroyed; those beyond the live particle count are
		// deactivated and reused later.
		int num = cachedParticleSystem.GetParticles(particles);
		// The buffer holds 256, so at most 256 particles are read and shown.
		int count = particleInstances.Count;
		if (count < num)
		{
			int num2 = num - count;
			for (int i = 0; i < num2; i++)
			{
				GameObject gameObject = GameObjectPool.Instantiate(prefab, cachedTransform, null, null, null);
				particleInstances.Add(gameObject.transform);
				count++;
			}
		}
		for (int j = 0; j < count; j++)
		{
			Transform transform = particleInstances[j];
			if (j < num)
			{
				if (!transform.gameObject.IsActive())
				{
					transform.gameObject.SetActive(true);
				}
				ParticleSystem.Particle particle = particles[j];
				transform.position = particle.position;
				// Particle rotation is in degrees around the chosen axis only.
				transform.rotation = Quaternion.AngleAxis(particle.rotation, rotationAxis);
				transform.localScale = Vector3.one * particles[j].size;
			}
			else if (transform.gameObject.IsActive())
			{
				transform.gameObject.SetActive(false);
			}
		}
	}
}
