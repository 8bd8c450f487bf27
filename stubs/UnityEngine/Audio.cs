// Stand-in for UnityEngine's audio (Unity cannot run here, and there is no sound device): AudioClip,
// AudioSource and AudioListener.volume; playing writes the clip's name to the log.
using System;

namespace UnityEngine {
	/// <summary>
	/// Playing here only records an end time and writes a log line, unlike Unity, which sends the
	/// clip to the audio output.
	/// </summary>
	public class AudioClip : Object {
		[SerializeField] private float fLength;

		public float length { get { return fLength; } set { fLength = value; } }
	}

	public class AudioSource : Behaviour {
		[SerializeField] private AudioClip acClip;
		[SerializeField] private bool bLoop;
		[SerializeField] private float fVolume = 1f;
		[NonSerialized] private bool bPlaying;
		[NonSerialized] private double dEndTime;

		public AudioClip clip { get { return acClip; } set { acClip = value; } }
		public bool loop { get { return bLoop; } set { bLoop = value; } }
		public float volume { get { return fVolume; } set { fVolume = value; } }

		public bool isPlaying {
			get { return bPlaying && !bDestroyed && ( bLoop || EngineHost.dTime < dEndTime ); }
		}

		public void Play() {
			play( acClip, bLoop ? "loop" : "play" );
		}
		public void PlayOneShot( AudioClip clip ) {
			play( clip, "one shot" );
		}

		private void play( AudioClip clip, string strHow ) {
			if( clip == null ) {
				return;
			}
			bPlaying = true;
			dEndTime = EngineHost.dTime + clip.length;
			Debug.Log( "Audio " + strHow + ": " + clip.name + " (" + gameObject.name + ", volume " + fVolume + ", listener " + AudioListener.volume + ")" );
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}
}
