/*
 * Holds run statistics: EndStats keeps one set of totals, while Stats keeps arrays of the same
 * counters indexed by player slot and accumulates play time for player 1 and, in co-op, player 2.
 */
using UnityEngine;

[System.Serializable]
public class EndStats{
	public int killed;
	public int knockedOut;
	public int indirectlyKilled;
	public int innocentsKilled;
	public int angered;
	public int damageTaken;
	public float timeTaken;
	public bool gunsUsed;
	public bool meleeUsed;
	public int destruction;
	public int stoleItems;
	public int treasuresFound;
	public int moneyFound;
	public int moneySpent;
	public int itemsUsed;


}

public class Stats : MonoBehaviour {

	//0, 1 = player, 2
	public int[] killed;
	public int[] knockedOut;
	public int[] indirectlyKilled;
	public int[] innocentsKilled;
	public int[] angered;
	public int[] damageTaken;
	public float[] timeTaken;
	public bool[] gunsUsed;
	public bool[] meleeUsed;
	public int[] destruction;
	public int[] stoleItems;
	public int[] treasuresFound;
	public int[] moneyFound;
	public int[] moneySpent;
	public int[] itemsUsed;

	GameController gc;

	void Awake () {
		gc = GameController.gameController;
	}

	void Start () {
		// The arrays of 10 are created in Start, so they are null for any code reading them before
		// then.
		killed = new int[10];
		knockedOut = new int[10];
		indirectlyKilled = new int[10];
		innocentsKilled = new int[10];
		angered = new int[10];
		damageTaken = new int[10];
		timeTaken = new float[10];
		destruction = new int[10];
		stoleItems = new int[10];
		treasuresFound = new int[10];
		moneyFound = new int[10];
		moneySpent = new int[10];
		itemsUsed = new int[10];
		gunsUsed = new bool[10];
		meleeUsed = new bool[10];
	}

	void Update () {
		// Time counts only while the player's stopTime is off; slot 2 is timed only in co-op mode,
		// against the second player's stopTime.
		if(!gc.playerAgent.stopTime){
			timeTaken[1] += Time.deltaTime;
		}
		if(gc.coopMode && !gc.playerAgent2.stopTime){
			timeTaken[2] += Time.deltaTime;
		}
	}
}
