using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Twitch chat (stand-in): what the game posts is recorded in sentMessages; the chat's votes are what the host feeds
// through ReceiveChatMessage. A vote runs for twitchCountdownLimit seconds, then the open menu takes the winner.
public class TwitchFunctions : MonoBehaviour
{
	private GameController gc;

	public int twitchCountdownLimit;
	public int[] voteCount;
	public Text twitchVoteText;
	public GameObject twitchVote;

	// The stand-in's record of the chat: every message posted, in order.
	public List<string> sentMessages = new List<string>();

	private int numVoteOptions;
	private List<string> voters = new List<string>();

	void Awake()
	{
		gc = GameController.gameController;
		twitchCountdownLimit = 20;
		voteCount = new int[10];

		twitchVote = new GameObject("TwitchVote");
		twitchVote.transform.SetParent(transform);
		GameObject textObject = new GameObject("TwitchVoteText");
		textObject.transform.SetParent(twitchVote.transform);
		twitchVoteText = textObject.AddComponent<Text>();
		twitchVote.SetActive(false);
	}
//---

	// Opens a chat vote with this many options; the old votes are cleared.
	public void NewVote(float numButtons)
	{
		numVoteOptions = Mathf.Clamp((int)numButtons, 0, voteCount.Length);
		voteCount = new int[10];
		voters.Clear();
		twitchVote.SetActive(true);
	}
//---

	// The 0-based option with the most votes; -1 when nobody voted or the lead is shared.
	public int TallyVote()
	{
		int winner = -1;
		int most = 0;
		bool tie = false;
		for (int i = 0; i < numVoteOptions; i++)
		{
			if (voteCount[i] > most)
			{
				most = voteCount[i];
				winner = i;
				tie = false;
			}
			else if (voteCount[i] == most && most > 0)
				tie = true;
		}
		numVoteOptions = 0;
		if (tie)
			return -1;
		return winner;
	}
//---

	public void PostMessage(string message)
	{
		sentMessages.Add(message);
		Debug.Log("Twitch: " + message);
	}
//---

	// A chat line from the host: "#2" or "2" is one vote for option 2, one vote per user while the vote runs.
	public void ReceiveChatMessage(string user, string message)
	{
		if (numVoteOptions == 0 || voters.Contains(user))
			return;
		int option;
		if (!int.TryParse(message.Trim().TrimStart('#'), out option) || option < 1 || option > numVoteOptions)
			return;
		voters.Add(user);
		voteCount[option - 1]++;

		foreach (ScrollingMenu menu in OpenMenus())
		{
			if (menu.twitchCountdownOn && option - 1 < menu.buttons.Count)
				menu.RefreshButtonText(option - 1, menu.buttons[option - 1]);
		}
	}
//---

	void Update()
	{
		// When a menu's vote has run its time, the menu takes the winner.
		foreach (ScrollingMenu menu in OpenMenus())
		{
			if (menu.twitchCountdownOn && menu.twitchCountdown >= menu.twitchCountdownLimit)
				menu.CountdownFinished();
		}
	}
//---

	private List<ScrollingMenu> OpenMenus()
	{
		List<ScrollingMenu> menus = new List<ScrollingMenu>();
		foreach (Agent player in gc.playerAgentList)
		{
			if (player != null && player.mainGUI != null && player.mainGUI.openedScrollingMenu && player.mainGUI.scrollingMenuScript != null && !menus.Contains(player.mainGUI.scrollingMenuScript))
				menus.Add(player.mainGUI.scrollingMenuScript);
		}
		return menus;
	}
}
