using UnityEngine;

// The level's quests and their rewards.
public class Quests : MonoBehaviour
{
	private GameController gc;

	public Quest twitchQuest;

	void Awake()
	{
		gc = GameController.gameController;
	}
//---

	// A reward item's name, drawn from the reward table.
	public string GetRewardItem()
	{
		string item = gc.rnd.RandomSelect("QuestRewards", "Items");
		if (item == null)
			return string.Empty;
		return item;
	}
//---

	// Whether the reward can go into the agent's inventory (otherwise it is dropped at their feet).
	public bool AgentHasSpaceForReward(Agent myAgent, Quest myQuest)
	{
		if (myAgent == null || myAgent.inventory == null)
			return false;
		return myAgent.inventory.hasEmptySlot();
	}
}
