// Stand-in for UnityEngine's BoxCollider and ParticleSystem (Unity cannot run here, and there is no
// physics or renderer): a collider is only its enabled flag and its size, which the host's taps look at
// (a collider with a size is a cover over the screen, the buttons' have none); a particle system loops
// until stopped and is alive for its duration after that.
using System;

namespace UnityEngine {
	public class Collider : Behaviour {
	}

	public class BoxCollider : Collider {
		[SerializeField] private Vector3 v3Size = Vector3.zero;

		public Vector3 size { get { return v3Size; } set { v3Size = value; } }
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
