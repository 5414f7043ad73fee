using UnityEngine;

// The main (pause) menu. Its GameObject is active while the menu is shown.
public class MenuGUI : MonoBehaviour
{
	public bool onMenu;
	public bool titleScreen;

	private int openedFrame;

	void OnEnable()
	{
		openedFrame = Time.frameCount;
	}
//---

	// While the menu is shown, the menu button (Esc, or a pad's Start) closes it, from the frame after it opened.
	void LateUpdate()
	{
		GameController gc = GameController.gameController;
		PlayerControl playerControl = gc.playerControl;
		if (!onMenu || titleScreen || Time.frameCount <= openedFrame || playerControl == null)
		{
			return;
		}
		bool pressedMenu = Input.GetButtonDown("Menu");
		foreach (Agent player in gc.playerAgentList)
		{
			if (player.controllerType != "Keyboard" && playerControl.pressButtonDown(playerControl.menuJStr[player.isPlayer - 1], player))
			{
				pressedMenu = true;
			}
		}
		if (pressedMenu)
		{
			gc.mainGUI.HideMainMenu();
		}
	}
}
