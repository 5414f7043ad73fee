// Stand-in for UnityEngine.ParticleSystem: no particles are made.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
