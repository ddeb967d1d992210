// A plain stand-in for the Unity engine, so that the game's scripts build and run here; it is not the engine.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Plays for the clip's length of frame time, which timeScale does not slow.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		bool playing;
		float startedAt;

		public void Play () {
			playing = true;
			startedAt = Engine.realTime;
		}

		public void Stop () {
			playing = false;
		}

		public bool isPlaying {
			get { return playing && clip && Engine.realTime - startedAt < clip.length; }
		}
	}

	public class AudioListener : Behaviour {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Animation : Behaviour {
		string playing;

		public void CrossFade (string animation) {
			playing = animation;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	/// <summary>
	/// Looks along its transform's forward with a vertical field of view of 60 degrees; screen
	/// points have their origin at the bottom left.
	/// </summary>
	public class Camera : Behaviour {
		static readonly float tanHalf = (float)Math.Tan(Math.PI / 6);

		public static Camera mainCamera {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.camera : null;
			}
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tanHalf * aspect, (2 * position.y / Screen.height - 1) * tanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * tanHalf * aspect) + 1) / 2 * Screen.width, (local.y / (local.z * tanHalf) + 1) / 2 * Screen.height, local.z);
		}
	}
}
