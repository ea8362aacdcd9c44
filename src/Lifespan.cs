/*
 * Each time the object is enabled, schedules it to be despawned to the "Particles" pool or
 * destroyed, after its particle timing has elapsed.
 */
using UnityEngine;

public class Lifespan : MonoBehaviour {

	void OnEnable(){
		ParticleSystem ps = this.gameObject.GetComponent<ParticleSystem> ();
		if (JMFUtils.isPooling) {
			PathologicalGames.PoolManager.Pools ["Particles"].Despawn (this.gameObject.transform, ps.main.startLifetimeMultiplier + ps.main.duration);
		} else {
			Destroy ( this.gameObject, ps.main.startLifetimeMultiplier + ps.main.duration + ps.main.startDelayMultiplier);
		}
	}
}
