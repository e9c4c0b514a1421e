// Stand-in for the engine's audio (AudioSource, AudioClip, AudioListener): values held, nothing heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// 빈 자리 음악: 1분의 침묵 (a blank clip: a minute of silence, so a track doesn't end the frame it starts)
		public float length { get; internal set; } = 60f;
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float time { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float dopplerLevel { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; time = 0f; }
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
