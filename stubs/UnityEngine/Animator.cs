// Stand-in for UnityEngine.Animator: nothing is animated; it remembers the state last played (and when), for the host.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;

		// The state last played, its layer and normalized start time (not Unity API: for the host to read).
		public string playedState { get; private set; }
		public int playedLayer { get; private set; }
		public float playedTime { get; private set; }

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playedState = stateName;
			playedLayer = layer;
			playedTime = normalizedTime;
		}
	}
}
