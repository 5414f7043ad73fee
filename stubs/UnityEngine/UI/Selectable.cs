// Stand-in for UnityEngine.UI.Selectable: the base of the UI controls; it holds whether it can be used and how it
// looks in each state. Select tells the object it is selected (its EventTrigger's Select entries); the FindSelectable
// calls are Unity's automatic navigation: the neighbouring button that lies most nearly in that direction, among its
// siblings first (a grid, a list, a popup menu), else in its whole canvas.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;

		public virtual void Select()
		{
			EventSystem.Send(gameObject, EventTriggerType.Select);
		}

		public Selectable FindSelectableOnLeft() { return FindSelectable(new Vector3(-1f, 0f, 0f)); }
		public Selectable FindSelectableOnRight() { return FindSelectable(new Vector3(1f, 0f, 0f)); }
		public Selectable FindSelectableOnUp() { return FindSelectable(new Vector3(0f, 1f, 0f)); }
		public Selectable FindSelectableOnDown() { return FindSelectable(new Vector3(0f, -1f, 0f)); }

		public Selectable FindSelectable(Vector3 dir)
		{
			Transform root = transform;
			while (root.parent != null)
				root = root.parent;
			return transform.parent == null ? null : FindSelectable(dir, transform.parent) ?? FindSelectable(dir, root);
		}

		// The nearer and the straighter ahead, the better.
		Selectable FindSelectable(Vector3 dir, Transform within)
		{
			Selectable best = null;
			float bestScore = 0f;
			// Only Buttons are candidates, where Unity weighs every interactable Selectable.
			foreach (Button other in within.gameObject.GetComponentsInChildren<Button>())
			{
				Vector3 to = other.transform.position - transform.position;
				float ahead = to.x * dir.x + to.y * dir.y;
				if (other == this || !other.interactable || !other.isActiveAndEnabled || ahead <= 0f)
					continue;
				float score = ahead / (to.x * to.x + to.y * to.y);
				if (score > bestScore)
				{
					best = other;
					bestScore = score;
				}
			}
			return best;
		}
	}
}
