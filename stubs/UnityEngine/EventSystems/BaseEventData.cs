// Stand-in for UnityEngine.EventSystems.BaseEventData: what an event handler is handed (nothing the game reads).
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}
}
