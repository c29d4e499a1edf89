// Stand-in for the engine's audio and animation: an AudioSource prints what it plays (no sound is
// made); an Animation plays its clips by name, each 1 s long and holding at its end.
using System.Collections.Generic;

namespace UnityEngine
{
	// A clip's name is its resource path.
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float vol = 1f;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0f, 1f); } }
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			if (clip != null && !mute) Host.Print("music " + clip.name);
		}

		public void Pause() { playing = false; }
		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && !mute) Host.Print("sound " + clip.name);
		}
	}

	public sealed class AnimationState
	{
		public float normalizedTime { get; set; }
		public float speed { get; set; }

		internal AnimationState() { speed = 1f; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		// Every clip asked for is there, 1 s long.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public void CrossFade(string animation, float fadeLength)
		{
			if (playing == animation) return;
			playing = animation;
			this[animation].normalizedTime = 0;
		}

		public bool IsPlaying(string name) { return playing == name; }

		// Moves the playing clip on by one frame; it holds at its end.
		internal void Advance(float deltaTime)
		{
			if (playing == null) return;
			AnimationState s = this[playing];
			s.normalizedTime = Mathf.Clamp(s.normalizedTime + s.speed * deltaTime, 0f, 1f);
		}

		internal override Component CloneFor(GameObject owner)
		{
			Animation copy = (Animation)base.CloneFor(owner);
			copy.states = new Dictionary<string, AnimationState>();
			copy.playing = null;
			return copy;
		}
	}
}
