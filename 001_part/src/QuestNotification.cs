using UnityEngine;

// The big notification panel of player 1's MainGUI (quest messages, the death and game over sequence). Its CanvasGroup
// hides it.
public class QuestNotification : MonoBehaviour
{
	public bool deathSequenceBegan;
	public bool deathAnimationComplete;
	public bool gameIsOver;
}
