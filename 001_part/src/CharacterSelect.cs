using UnityEngine;

// The character select screen ("CharacterSelectMenu" under player 1's MainGUI). Its boxes are InvSlots that player 1's
// InvInterface builds under "CharacterBoxes", each with a character picture in slotAgent.
public class CharacterSelect : MonoBehaviour
{
	public GameObject[] slotAgent;

	// Called by InvInterface before it builds the boxes.
	public void FakeStart()
	{
		slotAgent = new GameObject[48];
	}
}
