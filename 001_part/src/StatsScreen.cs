/*
 * Fills one player's stats panel every frame from the game controller's per-level stats and the
 * carried-over session totals, and moves play on once a level is finished. Update calls ShowStats
 * until dontChangeStats is set. ShowStats chooses a death layout or a level-end layout from the
 * quest notification's death flag. It rewrites a line only when that line's counter moved since
 * the last call, or on the first call of that layout, and then stores the current counters in the
 * previous* fields. After a finished level it grants skill-point bonuses once. Continue waits half
 * a second and, in co-op, until both players confirm, then calls NextStep, which opens the traits
 * menu, a level-feelings menu or the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Pathfinding;
using Rnd = UnityEngine.Random;

public class StatsScreen : MonoBehaviour {

	private GameController gc;
	private Transform tr;
	public Agent agent;

	public Text top;
	public Text killed;
	public Text knockedOut;
	public Text indirectlyKilled;
	public Text innocentsKilled;
	public Text angered;
	public Text damageTaken;
	public Text timeTaken;
	public Text destruction;
	public Text stoleItems;
	public Text floorNum;
	public Text totalDeaths;
	public Text deathMethod;
	public Text deathKiller;

	public Text instructionText;

	public bool dontChangeStats;
	public bool gavePoints;
	public bool gaveHighScore;
	public bool firstTimeNormal;
	public bool firstTimeDeath;
	/// <summary>
	/// Seconds since the level-end bonuses were granted; Update adds frame time to it, and Continue
	/// needs it to reach at least 0.5.
	/// </summary>
	public float timeToNextStep;

	/// <summary>
	/// Counter values from the last ShowStats call; each line compares its live counter with one of
	/// these to decide whether to rebuild its text.
	/// </summary>
	public int previousKilled;
	public int previousKnockedOut;
	public int previousIndirectlyKilled;
	public int previousInnocentsKilled;
	public int previousAngered;
	public int previousDamageTaken;
	public float previousTimeTaken;
	public int previousDestruction;
	public int previousStoleItems;
	public int previousTotalDeaths;

	/// <summary>
	/// Each label is found by child name, so the prefab needs children with these exact names. Both
	/// first-time flags start true so that the first ShowStats call in either layout writes every
	/// line.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;
		tr = transform;

		top = tr.FindChild("StatTop").GetComponent<Text>();
		killed = tr.FindChild("StatKilled").GetComponent<Text>();
		knockedOut = tr.FindChild("StatKnockedOut").GetComponent<Text>();
		innocentsKilled = tr.FindChild("StatInnocentsKilled").GetComponent<Text>();
		angered = tr.FindChild("StatAngered").GetComponent<Text>();
		damageTaken = tr.FindChild("StatDamageTaken").GetComponent<Text>();
		timeTaken = tr.FindChild("StatTimeTaken").GetComponent<Text>();
		destruction = tr.FindChild("StatDestruction").GetComponent<Text>();
		stoleItems = tr.FindChild("StatStoleItems").GetComponent<Text>();
		floorNum = tr.FindChild("StatFloorNum").GetComponent<Text>();
		totalDeaths = tr.FindChild("StatTotalDeaths").GetComponent<Text>();
		deathMethod = tr.FindChild("StatDeathMethod").GetComponent<Text>();
		deathKiller = tr.FindChild("StatDeathKiller").GetComponent<Text>();

		instructionText = tr.FindChild("InstructionText").GetComponent<Text>();

		firstTimeNormal = true;
		firstTimeDeath = true;
	}

	/// <summary>
	/// playerNum indexes the per-player arrays in gc.stats and gc.sessionData.endStats. Example
	/// time split: 135.7 seconds gives Floor(2.26)=2, shown as "02", and Floor(15.7)=15, shown as
	/// "15", so the result reads 02:15. The Total pair adds the carried endStats time before
	/// splitting.
	/// </summary>
	public void ShowStats () {
		int playerNum = agent.isPlayer;
		string mins = Mathf.Floor(gc.stats.timeTaken[playerNum]/60).ToString("00");
		string secs = (Mathf.Floor(gc.stats.timeTaken[playerNum] % 60)).ToString("00");
		string minsTotal = Mathf.Floor((gc.stats.timeTaken[playerNum]+gc.sessionData.endStats[playerNum].timeTaken)/60).ToString("00");
		string secsTotal = (Mathf.Floor((gc.stats.timeTaken[playerNum]+gc.sessionData.endStats[playerNum].timeTaken) % 60)).ToString("00");

		
		// Death layout: each line shows one combined figure, this level's count plus the carried
		// endStats count, under a different title key.
		if ( gc.mainGUI.questNotification.deathSequenceBegan ){
			top.text = "<color=yellow>- " + gc.nameDB.GetName("StatsTop2", "Interface") + " - </color>";
			
			// The text is rebuilt only when this level's counter changed since the last call or on
			// the first death frame; otherwise the earlier text stays.
			if ( previousKilled != gc.stats.killed[playerNum] || firstTimeDeath ){
				killed.text = "<color=cyan>" + gc.nameDB.GetName("StatsKilled", "Interface")
					+ ": </color>" + (gc.stats.killed[playerNum]+gc.sessionData.endStats[playerNum].killed);
			}
			
			if ( previousKnockedOut != gc.stats.knockedOut[playerNum] || firstTimeDeath ){
				knockedOut.text = "<color=cyan>" + gc.nameDB.GetName("StatsKnockedOut", "Interface")
					+ ": </color>" + (gc.stats.knockedOut[playerNum]+gc.sessionData.endStats[playerNum].knockedOut);
			}
			
			if ( previousAngered != gc.stats.angered[playerNum] || firstTimeDeath ){
				angered.text = "<color=cyan>" + gc.nameDB.GetName("StatsAngered", "Interface")
					+ ": </color>" + (gc.stats.angered[playerNum]+gc.sessionData.endStats[playerNum].angered);
			}
			
			if ( previousInnocentsKilled != gc.stats.innocentsKilled[playerNum] || firstTimeDeath ){
				innocentsKilled.text = "<color=cyan>" + gc.nameDB.GetName("StatsInnocentsKilled", "Interface")
					+ ": </color>" + (gc.stats.innocentsKilled[playerNum]+gc.sessionData.endStats[playerNum].innocentsKilled);
			}
			
			if ( previousDamageTaken != gc.stats.damageTaken[playerNum] || firstTimeDeath ){
				damageTaken.text = "<color=cyan>" + gc.nameDB.GetName("StatsDamageTaken", "Interface")
					+ ": </color>" + (gc.stats.damageTaken[playerNum]+gc.sessionData.endStats[playerNum].damageTaken);
			}
			// The change test uses this level's time, but the line shows the combined total time.
			if ( previousTimeTaken != gc.stats.timeTaken[playerNum] || firstTimeDeath ){
				timeTaken.text = "<color=cyan>" + gc.nameDB.GetName("StatsTimeTaken", "Interface") + ": </color>" + minsTotal + ":" + secsTotal;
			}
			
			if ( previousDestruction != gc.stats.destruction[playerNum] || firstTimeDeath ){
				destruction.text = "<color=cyan>" + gc.nameDB.GetName("StatsDestruction", "Interface")
					+ ": </color>" + (gc.stats.destruction[playerNum]+gc.sessionData.endStats[playerNum].destruction);
			}
			
			if ( previousStoleItems != gc.stats.stoleItems[playerNum] || firstTimeDeath ){
				stoleItems.text = "<color=cyan>" + gc.nameDB.GetName("StatsStoleItems", "Interface")
					+ ": </color>" + (gc.stats.stoleItems[playerNum]+gc.sessionData.endStats[playerNum].stoleItems);
			}
			
			// The floor line has no change test and is rewritten on every call.
			floorNum.text = "<color=cyan>" + gc.nameDB.GetName("StatsFloor", "Interface") + ": </color>" + gc.floorName;
			
			// Total deaths come from sessionDataBig rather than a per-player array, and no
			// endStats figure is added.
			if ( previousTotalDeaths != gc.sessionDataBig.totalDeaths || firstTimeDeath ){
				totalDeaths.text = "<color=cyan>" + gc.nameDB.GetName("StatsTotalDeaths", "Interface")
					+ ": </color>" + gc.sessionDataBig.totalDeaths;
			}
			
			// If the resulting text contains "E_", the line is rebuilt from agent.deathMethodItem
			// under "Item". If it still contains "E_", it is rebuilt from agent.deathMethodObject
			// under "Object".
			deathMethod.text = "<color=cyan>" + gc.nameDB.GetName("StatsDeathMethod", "Interface") + ": </color>" + gc.nameDB.GetName("DeathMethod_" + agent.deathMethod, "Interface");
			if ( deathMethod.text.Contains("E_") ){ deathMethod.text = "<color=cyan>" + gc.nameDB.GetName("StatsDeathMethod", "Interface") + ": </color>" + gc.nameDB.GetName(agent.deathMethodItem, "Item"); }
			if ( deathMethod.text.Contains("E_") ){ deathMethod.text = "<color=cyan>" + gc.nameDB.GetName("StatsDeathMethod", "Interface") + ": </color>" + gc.nameDB.GetName(agent.deathMethodObject, "Object"); }
			
			// The killer line stays empty for these names or an empty name; any other value is
			// looked up as an "Agent" name.
			if ( agent.deathKiller == "Playerr" || agent.deathKiller == "Playerr2" || agent.deathKiller == "Nature" || agent.deathKiller == "Self" || agent.deathKiller == String.Empty ){
				deathKiller.text = String.Empty;
			} else {
				deathKiller.text = "<color=cyan>" + gc.nameDB.GetName("StatsDeathKiller", "Interface") + ": </color>" + gc.nameDB.GetName(agent.deathKiller, "Agent");
			}
			instructionText.text = String.Empty;

			// gaveHighScore lets this block run only once per panel instance; it logs the death
			// details and sends an "EndGame" analytics event.
			if ( gaveHighScore == false ){
				gaveHighScore = true;
				// Give self a high score
				bool highScoreHere = false;
				
				if ( highScoreHere == true ){
					HighScore newHighScore = new HighScore();
					newHighScore.agentName = agent.agentName;
					newHighScore.finalFloor = gc.sessionDataBig.curLevel;
					newHighScore.finalFloorText = gc.floorName;
					newHighScore.skillLevel = gc.sessionData.skillLevel[agent.isPlayer];
					newHighScore.skillPoints = gc.sessionData.skillPoints[agent.isPlayer];
					newHighScore.timeTaken = gc.stats.timeTaken[playerNum];
					newHighScore.timeTakenText = minsTotal + ":" + secsTotal;
					newHighScore.deathMethod = agent.deathMethod;
					newHighScore.deathKiller = agent.deathKiller;
					gc.sessionDataBig.highScores.Add(newHighScore);
					gc.unlocks.SaveUnlockData();
				}
				
				Debug.Log("Player " + agent.isPlayer + " - deathMethod: " + agent.deathMethod + " - deathKiller: " + agent.deathKiller);
				gc.analyticsFunctions.SendData("EndGame");
			}

			// Cleared after the first death pass so that later frames use only the change tests.
			firstTimeDeath = false;
		} else {
			// Level-end layout: each line shows this level's count, then " | ", then that count
			// plus the carried total. For example, 3 kills this level and 10 carried reads "3 |
			// 13".
			top.text = "<color=yellow>" + gc.nameDB.GetName("StatsTop", "Interface") + "</color>";
			
			if ( previousKilled != gc.stats.killed[playerNum] || firstTimeNormal ){
				killed.text = "<color=cyan>" + gc.nameDB.GetName("StatsKilled", "Interface")
					+ ": </color>" + gc.stats.killed[playerNum] + " | " + (gc.stats.killed[playerNum]+gc.sessionData.endStats[playerNum].killed);
			}
			
			if ( previousKnockedOut != gc.stats.knockedOut[playerNum] || firstTimeNormal ){
				knockedOut.text = "<color=cyan>" + gc.nameDB.GetName("StatsKnockedOut", "Interface")
					+ ": </color>" + gc.stats.knockedOut[playerNum] + " | " + (gc.stats.knockedOut[playerNum]+gc.sessionData.endStats[playerNum].knockedOut);
			}
			
			if ( previousAngered != gc.stats.angered[playerNum] || firstTimeNormal ){
				angered.text = "<color=cyan>" + gc.nameDB.GetName("StatsAngered", "Interface")
					+ ": </color>" + gc.stats.angered[playerNum] + " | " + (gc.stats.angered[playerNum]+gc.sessionData.endStats[playerNum].angered);
			}
			
			if ( previousInnocentsKilled != gc.stats.innocentsKilled[playerNum] || firstTimeNormal ){
				innocentsKilled.text = "<color=cyan>" + gc.nameDB.GetName("StatsInnocentsKilled", "Interface")
					+ ": </color>" + gc.stats.innocentsKilled[playerNum] + " | " + (gc.stats.innocentsKilled[playerNum]+gc.sessionData.endStats[playerNum].innocentsKilled);
			}
			
			if ( previousDamageTaken != gc.stats.damageTaken[playerNum] || firstTimeNormal ){
				damageTaken.text = "<color=cyan>" + gc.nameDB.GetName("StatsDamageTaken", "Interface")
					+ ": </color>" + gc.stats.damageTaken[playerNum] + " | " + (gc.stats.damageTaken[playerNum]+gc.sessionData.endStats[playerNum].damageTaken);
			}
			
			if ( previousTimeTaken != gc.stats.timeTaken[playerNum] || firstTimeNormal ){
				timeTaken.text = "<color=cyan>" + gc.nameDB.GetName("StatsTimeTaken", "Interface") + ": </color>" + mins + ":" + secs + " | " + minsTotal + ":" + secsTotal;
			}
			
			if ( previousDestruction != gc.stats.destruction[playerNum] || firstTimeNormal ){
				destruction.text = "<color=cyan>" + gc.nameDB.GetName("StatsDestruction", "Interface")
					+ ": </color>" + gc.stats.destruction[playerNum] + " | " + (gc.stats.destruction[playerNum]+gc.sessionData.endStats[playerNum].destruction);
			}
			
			if ( previousStoleItems != gc.stats.stoleItems[playerNum] || firstTimeNormal ){
				stoleItems.text = "<color=cyan>" + gc.nameDB.GetName("StatsStoleItems", "Interface")
					+ ": </color>" + gc.stats.stoleItems[playerNum] + " | " + (gc.stats.stoleItems[playerNum]+gc.sessionData.endStats[playerNum].stoleItems);
			}
			
			floorNum.text = "<color=cyan>" + gc.nameDB.GetName("StatsFloor", "Interface") + ": </color>" + gc.floorName;
			
			if ( previousTotalDeaths != gc.sessionDataBig.totalDeaths || firstTimeNormal ){
				totalDeaths.text = "<color=cyan>" + gc.nameDB.GetName("StatsTotalDeaths", "Interface")
					+ ": </color>" + gc.sessionDataBig.totalDeaths;
			}
			
			// The death-only lines are emptied in this layout.
			deathMethod.text = String.Empty;
			deathKiller.text = String.Empty;
			
			// The prompt names key E for a "Keyboard" controller and button A for any other
			// controller type, and it appears only once the level is finished.
			if ( gc.finishedLevel ){
				if ( agent.controllerType == "Keyboard" ){
					instructionText.text = "<color=yellow>" + gc.nameDB.GetName("StatsInstr1", "Interface") + " E " + gc.nameDB.GetName("StatsInstr2", "Interface") + "</color>";
				} else {
					instructionText.text = "<color=yellow>" + gc.nameDB.GetName("StatsInstr1", "Interface") + " A " + gc.nameDB.GetName("StatsInstr2", "Interface") + "</color>";
				}
			}
			
			// gavePoints makes the bonuses run once. Resetting timeToNextStep here makes Continue
			// wait half a second from this moment.
			if ( gc.finishedLevel && gavePoints == false ){
				gavePoints = true;
				timeToNextStep = 0.0f;
				
				// Bonuses need health other than 0 and read only this level's counters. For
				// example, destruction of 30 or more earns "Destruction" and exactly 0 earns
				// "NoDestruction". Using melee without guns earns "NoGuns" but not "OnlyFists".
				if ( agent.health != 0 ){
					if ( !gc.stats.gunsUsed[playerNum] ){ agent.skillPoints.AddPoints("NoGuns"); }
					if ( !gc.stats.meleeUsed[playerNum] && !gc.stats.gunsUsed[playerNum] ){ agent.skillPoints.AddPoints("OnlyFists"); }
					if ( gc.stats.destruction[playerNum] >= 30 ){ agent.skillPoints.AddPoints("Destruction"); }
					if ( gc.stats.destruction[playerNum] == 0 ){ agent.skillPoints.AddPoints("NoDestruction"); }
					if ( gc.stats.stoleItems[playerNum] >= 15 ){ agent.skillPoints.AddPoints("StoleLots"); }
					
					if ( gc.stats.angered[playerNum] == 0 ){ agent.skillPoints.AddPoints("NoAngerLevel"); }
					if ( gc.stats.killed[playerNum] == 0 && gc.stats.indirectlyKilled[playerNum] == 0 ){ agent.skillPoints.AddPoints("NoKillLevel"); }
					if ( gc.stats.killed[playerNum] >= 20 ){ agent.skillPoints.AddPoints("Massacre"); }
					if ( gc.stats.knockedOut[playerNum] >= 20 ){ agent.skillPoints.AddPoints("ManySleeping"); }
					
					if ( gc.stats.damageTaken[playerNum] == 0 ){ agent.skillPoints.AddPoints("NoDamageTaken"); }
					
					// Levels finished in under 120 seconds of this level's time earn "TimeBonus".
					if ( gc.stats.timeTaken[playerNum] < 120.0f ){ agent.skillPoints.AddPoints("TimeBonus"); }
				}
			}

			firstTimeNormal = false;
		}
		
		// The snapshot runs after either layout, so the next call's change tests compare against
		// this call's values.
		previousKilled = gc.stats.killed[playerNum];
		previousKnockedOut = gc.stats.knockedOut[playerNum];
		previousIndirectlyKilled = gc.stats.indirectlyKilled[playerNum];
		previousInnocentsKilled = gc.stats.innocentsKilled[playerNum];
		previousAngered = gc.stats.angered[playerNum];
		previousDamageTaken = gc.stats.damageTaken[playerNum];
		previousTimeTaken = gc.stats.timeTaken[playerNum];
		previousDestruction = gc.stats.destruction[playerNum];
		previousStoleItems = gc.stats.stoleItems[playerNum];
		previousTotalDeaths = gc.sessionDataBig.totalDeaths;
	}
	
	/// <summary>
	/// Requires half a second since the bonuses, a visible prompt and a finished level. Hiding the
	/// prompt marks this player as confirmed. In co-op a player advances only when the other
	/// player's prompt is already hidden, so whoever confirms second triggers NextStep and freezes
	/// their own panel through dontChangeStats.
	/// </summary>
	public void Continue(){
		if ( timeToNextStep >= 0.5f && instructionText.gameObject.activeSelf == true && gc.finishedLevel ){
			instructionText.gameObject.SetActive(false);
			if ( gc.coopMode == false ){
				dontChangeStats = true;
				NextStep();
			} else if ( agent.isPlayer == 1 ){
				if ( gc.playerAgent2.mainGUI.statsScreenScript.instructionText.gameObject.activeSelf == false ){
					dontChangeStats = true;
					NextStep();
				}
			} else if ( agent.isPlayer == 2 ){
				if ( gc.playerAgent.mainGUI.statsScreenScript.instructionText.gameObject.activeSelf == false ){
					dontChangeStats = true;
					NextStep();
				}
			}
		}
	}

	/// <summary>
	/// Checks run in order: pending trait levels first, then a level-feelings menu, then loading
	/// the next level. The feelings menu needs a feeling on the next level, and twitchMode alone
	/// satisfies both flag groups; without it, twitchOn and twitchLevelFeelings must both be true.
	/// </summary>
	public void NextStep(){
		if ( gc.coopMode == false ){
			
			if ( gc.playerAgent.skillPoints.levelsGained > 0 ){
				gc.mainGUI.HideStatsScreen();
				gc.mainGUI.ShowScrollingMenu ( "Traits", null, gc.playerAgent );
			} else {
				if ( gc.levelFeelingsScript.DoesNextLevelHaveFeeling() == true && (gc.sessionDataBig.twitchOn == true || gc.twitchMode == true) 
				&& (gc.sessionDataBig.twitchLevelFeelings == true || gc.twitchMode == true) ){
					gc.mainGUI.HideStatsScreen();
					gc.mainGUI.ShowScrollingMenu ( "LevelFeelings", null, gc.playerAgent );
				} else {
					gc.loadLevel.NextLevel();
				}
			}
			
		} else if ( gc.coopMode == true ){
			
			// In co-op both panels are hidden first. Player 1's trait levels are handled before
			// player 2's, and the level-feelings menu always opens for playerAgent.
			gc.mainGUI.HideStatsScreen();
			gc.playerAgent2.mainGUI.HideStatsScreen();
			
			if ( gc.playerAgent.skillPoints.levelsGained > 0 ){
				gc.mainGUI.HideStatsScreen();
				gc.mainGUI.ShowScrollingMenu ( "Traits", null, gc.playerAgent );
			} else if ( gc.playerAgent2.skillPoints.levelsGained > 0 ){
				gc.mainGUI.HideStatsScreen();
				gc.mainGUI.ShowScrollingMenu ( "Traits", null, gc.playerAgent2 );
			} else {
				if ( gc.levelFeelingsScript.DoesNextLevelHaveFeeling() == true && (gc.sessionDataBig.twitchOn == true || gc.twitchMode == true) 
				&& (gc.sessionDataBig.twitchLevelFeelings == true || gc.twitchMode == true) ){
					gc.mainGUI.HideStatsScreen();
					gc.mainGUI.ShowScrollingMenu ( "LevelFeelings", null, gc.playerAgent );
				} else {
					gc.loadLevel.NextLevel();
				}
			}
			
		}
	}

	/// <summary>
	/// timeToNextStep grows every frame, even while the panel is frozen; it is only meaningful
	/// after the reset at bonus time.
	/// </summary>
	void Update () {
		if ( dontChangeStats == false ){
			ShowStats();
		}
		
		timeToNextStep += Time.deltaTime;
	}
}
