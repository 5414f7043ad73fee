using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProTip : MonoBehaviour
{
	private GameController gc;

	public List<string> proTips = new List<string>();
	public Text proTipText;

	void Awake()
	{
		gc = GameController.gameController;
		proTipText = gameObject.AddComponent<Text>();
	}
//---

	// Shows a tip on the level-end screen. A player who has not died yet gets the short list of first tips.
	public IEnumerator SetProTipLevelEnd()
	{
		SoRLoader.SoRLoader.LoadTips(gc.sessionDataBig.totalDeaths, this);
		proTipText.text = proTips[Random.Range(0, proTips.Count)];
		yield return null;
	}
}
