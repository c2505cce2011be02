// A stand-in for the game engine: animation, sound, cameras and renderers on plain data. Sounds
// are printed, not played; what would be drawn is kept as text (see GUI.cs).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length;
		// In order of time; events of the same time in the order they came.
		internal List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events { get { return eventList.ToArray(); } }

		public void AddEvent(AnimationEvent evt) { eventList.Insert(eventList.FindLastIndex(e => e.time <= evt.time) + 1, evt); }
	}

	public class AnimationState {
		public float length;
	}

	public class Animation : Behaviour {
		// Played from the start when its object starts.
		public AnimationClip clip;
		private Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		private float time = -1;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public AnimationState this[string name] { get { return new AnimationState { length = clips[name].length }; } }

		// Calls the events whose time the clip passes this frame, its end included.
		internal void Tick(float deltaTime) {
			if (clip == null || time >= clip.length) return;
			float from = time;
			time = System.Math.Min(System.Math.Max(time, 0) + deltaTime, clip.length);
			for (int i = 0; i < clip.eventList.Count; i++)
				if (clip.eventList[i].time > from && clip.eventList[i].time <= time) Host.Send(gameObject, clip.eventList[i].functionName);
		}
	}

	public class AudioClip : Object {
		public float length;

		// A blank clip of the given length.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		private double end = -1;

		public bool isPlaying { get { return clip != null && Host.time < end; } }

		public void Play() {
			if (clip == null) return;
			end = loop ? double.MaxValue : Host.time + clip.length;
			Host.Print("sound " + clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Print("sound " + clip.name); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Camera : Behaviour {
		public Color backgroundColor;

		public static Camera main { get { return (Camera)Host.Live(typeof(Camera)).FirstOrDefault(); } }
	}

	public class GUIText : Behaviour {
		public string text = string.Empty;
	}

	public class Texture : Object {}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class MeshRenderer : Component {
		public Material sharedMaterial = new Material();
		private Material ownMaterial;

		// A copy of its own on first read, so that changing it changes this renderer alone.
		public Material material {
			get { return ownMaterial ?? (ownMaterial = new Material { color = sharedMaterial.color }); }
		}
	}
}
