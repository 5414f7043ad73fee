using UnityEngine;
using Google2u;

public class NameDB : MonoBehaviour
{
	private GameController gc;

	void Awake()
	{
		gc = GameController.gameController;
	}
//---

	// The text of a row of the table for the type; "E_" and the id when the table has no such row.
	public string GetName(string myName, string type)
	{
		string text = null;

		if (type == "Agent")
			text = Text(gc.AgentNames, myName);
		else if (type == "Description")
			text = Text(gc.DescriptionNames, myName);
		else if (type == "Dialogue")
			text = Text(gc.DialogueNames, myName);
		else if (type == "Interface")
			text = Text(gc.InterfaceNames, myName);
		else if (type == "Item")
			text = Text(gc.ItemNames, myName);
		else if (type == "Object")
			text = Text(gc.ObjectNames, myName);
		else if (type == "StatusEffect")
			text = Text(gc.StatusEffectNames, myName);
		else if (type == "Unlock")
			text = Text(gc.UnlockNames, myName);

		if (text == null)
			text = "E_" + myName;

		return text;
	}
//---

	private string Text<TRow>(NameTable<TRow> table, string myName) where TRow : NameRow, new()
	{
		return table.GetEnglish(myName);
	}
}
