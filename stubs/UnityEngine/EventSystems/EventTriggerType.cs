// Stand-in for UnityEngine.EventSystems.EventTriggerType: the UI events an EventTrigger can answer.
namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerEnter,
		PointerExit,
		PointerDown,
		PointerUp,
		PointerClick,
		Drop,
		Select,
		BeginDrag,
		EndDrag,
		Submit
	}
}
