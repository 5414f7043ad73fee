using System.Collections.Generic;
using UnityEngine;

// Game analytics (stand-in): each event sent is recorded with the run's numbers at that moment.
public class AnalyticsFunctions : MonoBehaviour
{
	private GameController gc;

	// The stand-in's record of what was sent, one line per event.
	public List<string> sentData = new List<string>();

	void Awake()
	{
		gc = GameController.gameController;
	}
//---

	public void SendData(string eventName)
	{
		string data = eventName + " level=" + gc.sessionDataBig.curLevel + " floor=" + gc.floorName + " deaths=" + gc.sessionDataBig.totalDeaths;
		if (gc.playerAgent != null)
			data += " agent=" + gc.playerAgent.agentName;
		sentData.Add(data);
		Debug.Log("Analytics: " + data);
	}
}
