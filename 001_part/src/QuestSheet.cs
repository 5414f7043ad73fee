using UnityEngine;

// The quest sheet panel: who opened it and which quest giver it shows.
public class QuestSheet : MonoBehaviour
{
	public Agent openedByPlayer;
	public Agent otherAgent;
}
