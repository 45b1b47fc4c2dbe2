// Stand-in for Unity's audio, which makes no sound: an AudioSource keeps its clip, volume and
// playing state, and one-shot sounds are recorded.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.oneShots.Add(clip ? clip.name : "null"); }
	}
}
