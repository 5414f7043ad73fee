// Stand-in for Pathfinding.GraphUpdateScene (the A* Pathfinding Project): updates the navigation graph over its
// object's area. There is no graph here; it records when it was applied.
namespace Pathfinding
{
	public class GraphUpdateScene : UnityEngine.MonoBehaviour
	{
		// How many times it was applied (not A* API: for the host to read).
		public int applied { get; private set; }

		public void Apply()
		{
			applied++;
		}
	}
}
