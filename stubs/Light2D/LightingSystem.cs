// Stand-in for Light2D.LightingSystem (the 2D lighting asset; LoopAmbientLight is the game's own addition to it, as the
// files show): the camera's lighting pass. Nothing is lit; it holds whether it is on and the ambient-light loop mode.
namespace Light2D
{
	public class LightingSystem : UnityEngine.MonoBehaviour
	{
		public int ambientLightLoop { get; private set; }

		public void LoopAmbientLight(int loop)
		{
			ambientLightLoop = loop;
		}
	}
}
