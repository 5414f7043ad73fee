// Stand-in for UnityEngine.EventSystems.EventSystem: the UI's input dispatcher, which the frame loop runs after the
// world's mouse events. Every root Canvas is a Screen Space canvas: it stands at the screen's centre, the size of the
// screen, so canvas units are screen pixels. The topmost active UI object under HostInput's mouse position that takes
// events (a Selectable or an EventTrigger, not under a CanvasGroup that blocks no raycasts) gets PointerEnter and
// PointerExit. A left press on it is PointerDown; the release on the object pressed is a click (PointerClick, and a
// Button's onClick); a press moved more than a few pixels starts a drag (BeginDrag on the object pressed), and its
// release is a Drop on the object under the mouse, then EndDrag. Later siblings lie over earlier ones; a Canvas that
// overrides sorting lies by its sortingOrder.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		const float dragThreshold = 10f;

		static GameObject over;
		static GameObject pressed;
		static Vector3 pressPosition;
		static bool dragging;

		internal static void Reset()
		{
			over = null;
			pressed = null;
			dragging = false;
		}

		internal static void Step()
		{
			Vector3 mouse = HostInput.mousePosition;
			GameObject hit = Raycast(mouse);
			if (hit != over)
			{
				Send(over, EventTriggerType.PointerExit);
				over = hit;
				Send(hit, EventTriggerType.PointerEnter);
			}
			string left = HostInput.Mouse(0);
			if (HostInput.Down(left))
			{
				pressed = hit;
				pressPosition = mouse;
				dragging = false;
				Send(hit, EventTriggerType.PointerDown);
			}
			if (pressed != null && !dragging && HostInput.Held(left) && Vector3.Distance(mouse, pressPosition) > dragThreshold)
			{
				dragging = true;
				Send(pressed, EventTriggerType.BeginDrag);
			}
			if (HostInput.Up(left))
			{
				Send(hit, EventTriggerType.PointerUp);
				if (dragging)
				{
					Send(hit, EventTriggerType.Drop);
					Send(pressed, EventTriggerType.EndDrag);
				}
				else if (hit != null && hit == pressed)
				{
					Send(hit, EventTriggerType.PointerClick);
					Button button = hit.GetComponent<Button>();
					if (button != null)
						button.OnSubmit(null);
				}
				pressed = null;
				dragging = false;
			}
		}

		// The object's EventTrigger entries for that event run.
		internal static void Send(GameObject go, EventTriggerType eventType)
		{
			if (go == null)
				return;
			foreach (EventTrigger trigger in go.GetComponents<EventTrigger>())
			{
				foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
				{
					if (entry.eventID == eventType)
						entry.callback.Invoke(new BaseEventData());
				}
			}
		}

		static GameObject Raycast(Vector3 point)
		{
			GameObject best = null;
			int bestOrder = int.MinValue;
			foreach (GameObject go in EngineLoop.SceneObjects())
			{
				Canvas canvas = go.GetComponent<Canvas>();
				if (go.transform.parent != null || canvas == null || !go.activeInHierarchy)
					continue;
				RectTransform root = (RectTransform)go.transform;
				root.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
				root.sizeDelta = new Vector2(Screen.width, Screen.height);
				Visit(root, canvas.sortingOrder, point, ref best, ref bestOrder);
			}
			return best;
		}

		// Depth first, so that what lies over comes later: the last hit of the highest sorting order is the topmost.
		static void Visit(Transform t, int order, Vector3 point, ref GameObject best, ref int bestOrder)
		{
			GameObject go = t.gameObject;
			CanvasGroup group = go.GetComponent<CanvasGroup>();
			if (!go.activeSelf || group != null && !group.blocksRaycasts)
				return;
			Canvas canvas = go.GetComponent<Canvas>();
			if (canvas != null && canvas.overrideSorting)
				order = canvas.sortingOrder;
			Selectable selectable = go.GetComponent<Selectable>();
			if ((selectable != null && selectable.enabled || go.GetComponent<EventTrigger>() != null) && order >= bestOrder && Contains(t as RectTransform, point))
			{
				best = go;
				bestOrder = order;
			}
			foreach (Transform child in t)
				Visit(child, order, point, ref best, ref bestOrder);
		}

		static bool Contains(RectTransform rt, Vector3 point)
		{
			if (rt == null)
				return false;
			Rect r = rt.rect;
			Vector3 p = rt.position;
			Vector3 s = rt.lossyScale;
			float x1 = p.x + r.x * s.x, x2 = p.x + (r.x + r.width) * s.x;
			float y1 = p.y + r.y * s.y, y2 = p.y + (r.y + r.height) * s.y;
			return point.x >= Mathf.Min(x1, x2) && point.x <= Mathf.Max(x1, x2) && point.y >= Mathf.Min(y1, y2) && point.y <= Mathf.Max(y1, y2);
		}
	}
}
