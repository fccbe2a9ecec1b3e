/*
 * Destroys its own GameObject in the first LateUpdate after its required ParticleSystem stops
 * being alive.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Effects/PsysAutoDestruct")]
[RequireComponent(typeof(ParticleSystem))]
public class PsysAutoDestruct : MonoBehaviour {
	
	ParticleSystem psys;
	
	void Start () {
		// The ParticleSystem is cached once, which is possible because RequireComponent guarantees
		// it is present.
		psys = GetComponent<ParticleSystem>();
	}
	
	void LateUpdate () {
		if(!psys.IsAlive())
			Destroy(gameObject);
	}
}
