/*
 * Tints this selectable's Image every frame to show whether it is the current selection of its
 * player's GUI, for non-keyboard controllers only. Start finds the owning agent through a parent
 * GUI and then maps it to player one or player two; Update compares that player's curSelected with
 * this selectable.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectableHelper : MonoBehaviour {

	public GameController gc;
	public Selectable selectable;
	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public Agent agent;
	public Agent agent2;
	public Image image;
	public Text myText;
	public RectTransform myRect;

	public RectTransform myTextRect;
	public static float biggestSize;
	public static bool revertBiggestSize;

	public static float biggestSize2;
	public static bool revertBiggestSize2;

	public bool justOpened;

	
	void Awake()
	{
	}

	void Start () 
	{
		gc = GameController.gameController;
		selectable = GetComponent<Selectable> ();
		image = GetComponent<Image> ();
		myRect = GetComponent<RectTransform> ();

		mainGUI = GetComponentInParent<MainGUI> ();
		worldSpaceGUI = GetComponentInParent<WorldSpaceGUI> ();

		try
		{
			// If mainGUI is null, the exception sends the lookup to worldSpaceGUI instead.
			agent = mainGUI.agent;
		}
		catch
		{
			agent = worldSpaceGUI.agent;
		}
		// Any agent that is not player one and is not under a great-grandparent named "Player1" is
		// assigned to player two.
		if (agent == gc.playerAgent || transform.parent.transform.parent.transform.parent.name=="Player1") {
			agent=gc.playerAgent;
		} 
		else {
			agent=gc.playerAgent2;
		}
	}
	
	void Update () 
	{
		if (agent != null && agent.controllerType!="Keyboard") 
		{
			// While curSelected is null, the image keeps its last color.
			if (gc.playerAgent==agent && gc.playerAgent.mainGUI.curSelected != null) 
			{
				if (gc.playerAgent.mainGUI.curSelected == selectable) 
				{
					image.color=new Color32(100,0,0,255);
				}
				else
				{
					image.color=new Color32(0,20,53,255);
				}
			}

			// Player two's highlight applies only in coop mode, and its unselected color differs
			// from player one's.
			if (gc.coopMode && gc.playerAgent2==agent)
			{
				if (gc.playerAgent2.mainGUI.curSelected != null) 
				{
					if (gc.playerAgent2.mainGUI.curSelected == selectable) 
					{
						image.color=new Color32(100,0,0,255);
					}
					else
					{
						image.color=new Color32(0,36,9,255);
					}
				}
			}
		}
	}
}
