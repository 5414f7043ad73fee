using UnityEngine;

// The character select screen ("CharacterSelectMenu" under player 1's MainGUI). Its boxes are InvSlots that player 1's
// InvInterface builds under "CharacterBoxes", each with a character picture in slotAgent.
public class CharacterSelect : MonoBehaviour
{
	public GameObject[] slotAgent;

	// The characters the boxes offer, in order: the boot's default, then those with a special ability
	public static readonly string[] characters = { "Hobo", "Cop", "Doctor", "Thief" };

	// Called by InvInterface before it builds the boxes.
	public void FakeStart()
	{
		slotAgent = new GameObject[48];
	}
//---

	// Each box shows its character; the boxes past the last character are not used.
	void OnEnable()
	{
		if (slotAgent == null)
		{
			return;
		}
		for (int i = 0; i < slotAgent.Length; i++)
		{
			if (slotAgent[i] != null)
			{
				bool used = i < characters.Length;
				slotAgent[i].transform.parent.gameObject.SetActive(used);
				if (used && slotAgent[i].name != characters[i])
				{
					slotAgent[i].name = characters[i];
					slotAgent[i].AddComponent<tk2dSprite>().SetSprite(characters[i]);
				}
			}
		}
	}
//---

	// A box pressed: the chooser's next run is with that character, and it starts, at the level the Floors menu chose.
	public void ChooseCharacter(Agent chooser, int boxNum)
	{
		GameController gc = GameController.gameController;
		if (chooser.isPlayer == 2)
		{
			gc.sessionDataBig.player2Character = characters[boxNum];
		}
		else
		{
			gc.sessionDataBig.player1Character = characters[boxNum];
		}
		gc.mainGUI.HideCharacterSelect();
		gc.loadLevel.RestartGame(0, gc.sessionDataBig.curLevel);
	}
}
