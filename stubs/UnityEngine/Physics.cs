// Stand-in for UnityEngine's BoxCollider and ParticleSystem (Unity cannot run here, and there is no
// physics or renderer): a collider is only its enabled flag, which NGUI's taps look at; a particle
// system loops until stopped and is alive for its duration after that.
using System;

namespace UnityEngine {
	public class Collider : Behaviour {
	}

	public class BoxCollider : Collider {
	}

	public class ParticleSystem : Component {
		[SerializeField] private bool bLoop = true;
		[SerializeField] private float fDuration = 1f;
		[NonSerialized] private bool bStopped;
		[NonSerialized] private double dStopTime;

		public bool loop { get { return bLoop; } set { bLoop = value; } }

		public void Stop() {
			if( !bStopped ) {
				bStopped = true;
				dStopTime = EngineHost.dTime;
			}
		}
		internal bool IsAlive() {
			return !bStopped || EngineHost.dTime < dStopTime + fDuration;
		}
	}
}
