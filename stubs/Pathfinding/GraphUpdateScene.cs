// Stand-in for Pathfinding.GraphUpdateScene (the A* Pathfinding Project): updates the navigation graph over its
// object's area. There is no graph here.
namespace Pathfinding
{
	public class GraphUpdateScene : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Empty in this stub; the real Apply updates the pathfinding graphs.
		/// </summary>
		public void Apply()
		{
		}
	}
}
