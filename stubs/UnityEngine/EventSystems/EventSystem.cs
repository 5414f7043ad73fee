// Stand-in for UnityEngine.EventSystems.EventSystem: the UI's input dispatcher. InvInterface.cs imports the
// namespace but calls nothing of it.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}
