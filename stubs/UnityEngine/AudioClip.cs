// Stand-in for the game engine (UnityEngine): a sound, only a name and a length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip()
		{
		}

		public AudioClip(string name)
		{
			this.name = name;
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip(name);
			clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}
}
