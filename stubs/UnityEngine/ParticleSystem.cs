// Stand-in for Unity 4's ParticleSystem (UnityEngine), written for this game: keeps whether it plays; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startLifetime { get; set; } = 5f;
		public float startDelay { get; set; }
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren) { Set(true, withChildren); }
		public void Stop(bool withChildren) { Set(false, withChildren); }

		void Set(bool playing, bool withChildren)
		{
			if (!withChildren) { isPlaying = playing; return; }
			foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>(true)) ps.isPlaying = playing;
		}
	}
}
