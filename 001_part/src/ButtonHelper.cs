using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A button of a menu: a row of the scrolling menu (ScrollingMenu fills the scrolling* fields), or one of the object
// buttons that WorldSpaceGUI shows for the object a player uses (objectButtonNum 1, 2, ...). The Button's click and
// EnteredButton (pointer over, or gamepad focus) pass the press on to the menu.
public class ButtonHelper : MonoBehaviour
{
	public Button button;
	public Text myText;
	public Sprite solidObjectButton;
	public Sprite solidObjectButtonSelected;

	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public Agent agent;

	public ScrollingMenu scrollingMenu;
	public int scrollingButtonNum;
	public string scrollingButtonType;
	public Unlock scrollingButtonUnlock;
	public InvItem scrollingButtonItem;
	public string scrollingButtonLevelFeeling;
	public bool scrollingHighlighted;
	public bool scrollingHighlighted2;

	public int objectButtonNum;

	void Awake()
	{
		button = GetComponent<Button>();
		myText = GetComponentInChildren<Text>();
		solidObjectButton = Resources.Load<Sprite>("SolidObjectButton");
		solidObjectButtonSelected = Resources.Load<Sprite>("SolidObjectButtonSelected");
		button.onClick = new Button.ButtonClickedEvent();
		button.onClick.AddListener(PressedButton);
		MainGUI.AddEvent(gameObject, EventTriggerType.PointerEnter, EnteredButton);
		MainGUI.AddEvent(gameObject, EventTriggerType.Select, EnteredButton);
	}
//---

	public void PressedButton()
	{
		if (!button.interactable)
		{
			return;
		}
		if (scrollingMenu != null)
		{
			if (scrollingMenu.canPressButtons)
			{
				scrollingMenu.PushedButton(this);
			}
		}
		else if (objectButtonNum > 0 && worldSpaceGUI != null)
		{
			worldSpaceGUI.PressedButton(objectButtonNum);
		}
	}
//---

	public void EnteredButton()
	{
		if (mainGUI != null)
		{
			mainGUI.curSelected = GetComponent<Selectable>();
		}
		if (scrollingMenu != null)
		{
			scrollingMenu.ShowDetails(this);
		}
		else if (objectButtonNum > 0 && mainGUI != null)
		{
			mainGUI.invInterface.ShowTooltip(transform.position, null, "ObjectButton" + objectButtonNum);
		}
	}
}
