// Stand-in for Cartoon FX's two helper components (outside code that no registry serves): the first
// stops a looping particle system after effectDuration, the second destroys the particle's object
// once its particles are gone.
using UnityEngine;

public class CFX_AutoStopLoopedEffect : MonoBehaviour {
	private float effectDuration = 2.5f;
	private float fTimer;

	void Update() {
		fTimer += Time.deltaTime;
		if( effectDuration <= fTimer ) {
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if( ps != null ) {
				ps.loop = false;
				ps.Stop();
			}
			enabled = false;
		}
	}
}

public class CFX_AutoDestructShuriken : MonoBehaviour {
	void Update() {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		if( ps == null || !ps.IsAlive() ) {
			Destroy( gameObject );
		}
	}
}
