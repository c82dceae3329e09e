// Stand-in for the game engine (UnityEngine): a particle effect draws nothing; it plays for
// main.duration seconds (forever when main.loop) after Play, which happens by itself when its
// object comes alive if main.playOnAwake (the default). Not looping by default here.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		float durationValue = 5f;
		bool loopValue;
		bool playOnAwakeValue = true;
		bool playing;
		double playStart;

		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public float duration
			{
				get { return system.durationValue; }
				set { system.durationValue = value; }
			}

			public bool loop
			{
				get { return system.loopValue; }
				set { system.loopValue = value; }
			}

			public bool playOnAwake
			{
				get { return system.playOnAwakeValue; }
				set { system.playOnAwakeValue = value; }
			}
		}

		public MainModule main { get { return new MainModule(this); } }

		public bool isPlaying
		{
			get { return playing && (loopValue || Time.now < playStart + durationValue - 1e-5); }
		}

		public void Play(bool withChildren = true)
		{
			playing = true;
			playStart = Time.now;
			if (withChildren) {
				foreach (ParticleSystem child in owner.GetComponentsInChildren<ParticleSystem>(true)) {
					if (!ReferenceEquals(child, this)) {
						child.Play(false);
					}
				}
			}
		}

		public bool IsAlive(bool withChildren = true)
		{
			if (isPlaying) {
				return true;
			}
			if (withChildren) {
				foreach (ParticleSystem child in owner.GetComponentsInChildren<ParticleSystem>(true)) {
					if (child.isPlaying) {
						return true;
					}
				}
			}
			return false;
		}

		internal override void EngineAwake()
		{
			if (playOnAwakeValue) {
				Play(false);
			}
		}

		internal override void AfterCloned()
		{
			playing = false;
		}
	}
}
