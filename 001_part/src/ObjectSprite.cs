using UnityEngine;

// The sprite part of an agent, object or item: the child that carries the picture and the hit collider. Hits and
// highlights find their owner through it.
public class ObjectSprite : MonoBehaviour
{
	public Transform tr;
	public ObjectReal objectReal;
	public Item item;
	public Agent agent;
	public bool[] useWithItem2 = new bool[4];
	public string[] bigHighlight = new string[4];
	public bool flashingRepeatedly;

	private Renderer myRenderer;
	private float flashTime;

	void Awake()
	{
		tr = transform;
		useWithItem2 = new bool[4];
		bigHighlight = new string[4];
		for (int i = 0; i < bigHighlight.Length; i++)
		{
			bigHighlight[i] = "BigHighlightOff";
		}
		FindOwner();
	}
//---

	void Start()
	{
		FindOwner();
	}
//---

	// The owner is the object this sprite is the child of.
	void FindOwner()
	{
		Transform parentTr = tr.parent;
		if (parentTr == null)
		{
			return;
		}
		if (objectReal == null && agent == null && item == null)
		{
			objectReal = parentTr.GetComponent<ObjectReal>();
			agent = parentTr.GetComponent<Agent>();
			item = parentTr.GetComponent<Item>();
		}
		if (agent != null && agent.objectSprite == null)
		{
			agent.objectSprite = this;
		}
	}
//---

	// The mouse on the sprite: the keyboard player's cursor names what is under it, and how an agent feels about them.
	void OnMouseEnter()
	{
		Agent player = GameController.gameController.playerControl.keyboardPlayer;
		if (player == null || player.mainGUI == null || player.mainGUI.overInterface)
		{
			return;
		}
		if (agent != null && agent != player)
		{
			player.mainGUI.invInterface.ShowCursorText(agent.agentRealName, "\n(" + agent.relationships.GetRel(player) + ")", agent);
		}
		else if (objectReal != null)
		{
			player.mainGUI.invInterface.ShowCursorText(objectReal.objectRealRealName, string.Empty, objectReal);
		}
		else if (item != null && item.invItem != null)
		{
			player.mainGUI.invInterface.ShowCursorText(item.invItem.invItemRealName, string.Empty, item);
		}
	}
//---

	void OnMouseExit()
	{
		Agent player = GameController.gameController.playerControl.keyboardPlayer;
		if (player != null && player.mainGUI != null)
		{
			player.mainGUI.invInterface.HideCursorText();
		}
	}
//---

	// Highlight for one player: "Target" marks something the player's targeting can use, "Off" and "BigHighlightOff"
	// clear it.
	public void SetHighlight(string highlightType, Agent myAgent)
	{
		int i = myAgent != null ? myAgent.isPlayer - 1 : 0;
		if (i < 0 || i >= bigHighlight.Length)
		{
			return;
		}
		if (highlightType == "Target")
		{
			useWithItem2[i] = true;
			bigHighlight[i] = "Target";
		}
		else
		{
			useWithItem2[i] = false;
			bigHighlight[i] = "BigHighlightOff";
		}
		RefreshRenderer();
	}
//---

	// After the sprite changed: the renderer shows it unless its owner is gone.
	public void RefreshRenderer()
	{
		if (myRenderer == null)
		{
			myRenderer = GetComponent<Renderer>();
		}
		if (myRenderer != null)
		{
			myRenderer.enabled = !(objectReal != null && objectReal.destroyed);
		}
	}
//---

	void Update()
	{
		if (!flashingRepeatedly)
		{
			return;
		}
		flashTime -= Time.deltaTime;
		if (flashTime <= 0f)
		{
			flashTime = 0.2f;
			if (myRenderer == null)
			{
				myRenderer = GetComponent<Renderer>();
			}
			if (myRenderer != null)
			{
				myRenderer.enabled = !myRenderer.enabled;
			}
		}
	}
}
