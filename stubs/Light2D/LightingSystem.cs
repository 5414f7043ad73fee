// Stand-in for Light2D.LightingSystem (the 2D lighting asset; LoopAmbientLight is the game's own addition to it, as the
// files show): the camera's lighting pass. Nothing is lit.
namespace Light2D
{
	public class LightingSystem : UnityEngine.MonoBehaviour
	{
		public void LoopAmbientLight(int loop)
		{
		}
	}
}
