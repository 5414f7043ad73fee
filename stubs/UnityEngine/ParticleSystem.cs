// Stand-in for UnityEngine.ParticleSystem: no particles are made; it remembers whether it is emitting.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
