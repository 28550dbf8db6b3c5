/*
 * Destroys its own game object once the attached particle system reports it is no longer alive,
 * checked every frame.
 */
using UnityEngine;

public class DestroyParticleSystem : MonoBehaviour {
	
	private ParticleSystem particleSystem;
	
	void Start () {
		particleSystem = GetComponent<ParticleSystem>();
	}
	
	void Update () {
		if(!particleSystem.IsAlive()) {
			Destroy(gameObject);
		}
	}
	
}
