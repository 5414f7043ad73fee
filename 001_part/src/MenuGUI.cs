using UnityEngine;

// The main (pause) menu. Its GameObject is active while the menu is shown.
public class MenuGUI : MonoBehaviour
{
	public bool onMenu;
	public bool titleScreen;
}
