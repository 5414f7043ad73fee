/*
 * Shows a player's status effects or traits as a column of HUD text pieces. Each piece is a pooled
 * prefab that slides in from one side and slides back out once marked done. The same component
 * serves two objects, told apart by gameObject.name: "TraitDisplay" gets the trait layout, and any
 * other name gets the status-effect layout. Start picks side-dependent positions from the player
 * number and refreshes the text one frame later. AddDisplayPiece and RemoveDisplayPiece add and
 * mark pieces, and Update slides the panel and its pieces and recycles the pieces that have left.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Rnd = UnityEngine.Random;

/// <summary>
/// One HUD line: AddDisplayPiece sets either statusEffect or trait, clears the other, and records
/// which one in isTrait. Setting isDone makes Update slide the line out and recycle it.
/// </summary>
[System.Serializable]
public class StatusEffectDisplayPiece {
	public GameObject go;
	public StatusEffect statusEffect;
	public Trait trait;
	public Text myText;
	public Transform tr;
	public bool isDone;
	public bool isTrait;
}

public class StatusEffectDisplay : MonoBehaviour {

	private GameController gc;
	public Transform tr;
	public GameObject go;
	public CanvasGroup canvasGroup;
	public Text statusEffectText;
	public Text countText;
	public Agent agent;
	public StatusEffects statusEffects;

	/// <summary>
	/// originalPosition is the resting panel position; modPosition is where the panel slides while
	/// the inventory is open.
	/// </summary>
	public Vector3 originalPosition;
	public Vector3 modPosition;
	
	public List<StatusEffectDisplayPiece> textPieces = new List<StatusEffectDisplayPiece>();
	/// <summary>
	/// pieceXPosition is the x where pieces spawn and where done pieces are recycled;
	/// pieceXPosition2 is the x they rest at while shown.
	/// </summary>
	public float pieceXPosition;
	public float pieceXPosition2;
	public float pieceYPosition;
	/// <summary>
	/// Slot n (counted from 1) sits at pieceYPosition - n*pieceYSeparation. For status effects,
	/// slot 2 lands at -101 - 80 = -181. The trait layout's negative separation stacks upward, so
	/// trait slot 2 lands at -171 + 60 = -111.
	/// </summary>
	public float pieceYSeparation;
	
	void Awake () {
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;

		canvasGroup = GetComponent<CanvasGroup>();
		statusEffectText = transform.GetChild(0).GetComponent<Text>();
	}

	void Start () {
		// The agent comes from a NonClickableGUI on a parent, so the display has to sit under one.
		agent = transform.GetComponentInParent<NonClickableGUI>().agent;
		statusEffects = agent.GetComponent<StatusEffects>();
		
		// Player 1 uses the left side; any other player uses the right side, with the Mask child
		// shifted 60 units.
		if ( agent.isPlayer == 1 ){
			pieceXPosition = -470.0f;
			pieceXPosition2 = -25.0f;
		} else {
			pieceXPosition = 515.0f;
			pieceXPosition2 = 70.0f;
			tr.FindChild("Mask").transform.localPosition = new Vector3(60.0f, 0.0f, 0.0f);
		}
		
		if ( gameObject.name == "TraitDisplay" ){
			pieceYPosition = -171.0f;
			pieceYSeparation = -30.0f;
		} else {
			pieceYPosition = -101.0f;
			pieceYSeparation = 40.0f;
		}
		
		// This shift happens before originalPosition is captured, so it becomes part of the
		// resting position.
		if ( gameObject.name == "TraitDisplay" && agent.controllerTypeSpecific != "Keyboard" ){
			tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y+66.0f, tr.localPosition.z);
		}
		
		originalPosition = tr.localPosition;
		// The inventory offset is 380 units toward the screen centre. It moves down 150 for
		// non-keyboard trait displays, 84 for player 1's keyboard trait display and 60 for status
		// displays; player 2's trait display always uses 150.
		if ( gameObject.name == "TraitDisplay" ){
			if ( agent.isPlayer == 1 ){
				if ( agent.controllerTypeSpecific != "Keyboard" ){
					modPosition = new Vector3(originalPosition.x+380.0f, originalPosition.y-150.0f, originalPosition.z);
				} else {
					modPosition = new Vector3(originalPosition.x+380.0f, originalPosition.y-84.0f, originalPosition.z);
				}
			} else {
				modPosition = new Vector3(originalPosition.x-380.0f, originalPosition.y-150.0f, originalPosition.z);
			}
		} else {
			if ( agent.isPlayer == 1 ){
				modPosition = new Vector3(originalPosition.x+380.0f, originalPosition.y-60.0f, originalPosition.z);
			} else {
				modPosition = new Vector3(originalPosition.x-380.0f, originalPosition.y-60.0f, originalPosition.z);
			}
		}
		
		if ( agent.isPlayer == 2 ){
			statusEffectText.alignment = TextAnchor.UpperRight;
		}
		
		StartCoroutine(Start2());
	}

	IEnumerator Start2(){
		// Resumes on the next frame, so the first refresh runs after this frame's Start calls.
		yield return null;
		
		RefreshStatusEffectText();
	}
	
	/// <summary>
	/// Passing a non-null status effect makes a status piece with font size 80 and top alignment;
	/// otherwise it becomes a trait piece with font size 60 and bottom alignment. Player 1 gets
	/// left alignment and other players right alignment. The text stays empty until
	/// RefreshStatusEffectText runs.
	/// </summary>
	public void AddDisplayPiece ( StatusEffect myStatusEffect, Trait myTrait ){
		GameObject newPiece;
		newPiece = gc.spawnerMain.statusEffectDisplayPiecePrefab.Spawn(tr.position, tr.rotation);
		
		StatusEffectDisplayPiece newDisplayPiece = new StatusEffectDisplayPiece();
		newDisplayPiece.go = newPiece;
		newDisplayPiece.myText = newPiece.GetComponent<Text>();
		newDisplayPiece.tr = newPiece.GetComponent<Transform>();
		
		newDisplayPiece.tr.SetParent(tr.FindChild("Mask"));
		textPieces.Add(newDisplayPiece);
		// The slot comes from the count after Add, so the first piece takes slot 1. It starts at
		// the spawn x, and Update slides it to pieceXPosition2.
		newDisplayPiece.tr.localPosition = new Vector3(pieceXPosition, pieceYPosition + (textPieces.Count * -pieceYSeparation), 0.0f);
		newDisplayPiece.tr.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		
		if ( myStatusEffect != null ){
			newDisplayPiece.isTrait = false;
			newDisplayPiece.statusEffect = myStatusEffect;
			newDisplayPiece.trait = null;
			newDisplayPiece.myText.fontSize = 80;
			if ( agent.isPlayer == 1 ){ 
				newDisplayPiece.myText.alignment = TextAnchor.UpperLeft; 
			} else { 
				newDisplayPiece.myText.alignment = TextAnchor.UpperRight; 
			}
		} else {
			newDisplayPiece.isTrait = true;
			newDisplayPiece.trait = myTrait;
			newDisplayPiece.statusEffect = null;
			newDisplayPiece.myText.fontSize = 60;
			if ( agent.isPlayer == 1 ){ 
				newDisplayPiece.myText.alignment = TextAnchor.LowerLeft; 
			} else { 
				newDisplayPiece.myText.alignment = TextAnchor.LowerRight; 
			}
		}
	}

	/// <summary>
	/// Marks only the first matching piece, which stays in the list until Update recycles it. A
	/// null argument never matches, so callers pass null for the kind they do not use.
	/// </summary>
	public void RemoveDisplayPiece ( StatusEffect myStatusEffect, Trait myTrait ){
		for ( int i = 0; i < textPieces.Count; i++ ){
			if ( textPieces[i].statusEffect == myStatusEffect && myStatusEffect != null ){
				textPieces[i].isDone = true;
				break;
			} else if ( textPieces[i].trait == myTrait && myTrait != null ){
				textPieces[i].isDone = true;
				break;
			}
		}
	}
	
	/// <summary>
	/// Later pieces shift down one index, and Update then slides them up into the freed slot.
	/// </summary>
	public void DestroyDisplayPiece ( StatusEffectDisplayPiece myPiece ){
		textPieces.Remove(myPiece);
		myPiece.go.Recycle();
	}
	
	/// <summary>
	/// Every piece is cleared and then rebuilt, and in "HomeBase" all of them stay empty. A status
	/// piece is rebuilt only when its timer changed or it has not been shown yet; otherwise its
	/// prior text is put back.
	/// </summary>
	public void RefreshStatusEffectText(){
		for ( int i = 0; i < textPieces.Count; i++ ){
			string priorText = textPieces[i].myText.text;
			textPieces[i].myText.text = String.Empty;
			
			if ( gc.levelType != "HomeBase" ){
				if ( textPieces[i].isTrait == false ){
					StatusEffect newStatusEffect = textPieces[i].statusEffect;
					if ( newStatusEffect.prevTime != newStatusEffect.curTime || newStatusEffect.onDisplay == false ){
						string statusEffectNameText = gc.nameDB.GetName(newStatusEffect.statusEffectName, "StatusEffect");
						textPieces[i].myText.text += "<color=magenta>" + statusEffectNameText;
						
						// The remaining count shows as curTime+1, in white at 10 or more and in
						// red below. For example, curTime 4 shows a red 5. Infinite effects show
						// no number.
						if ( newStatusEffect.curTime >= 10 ){
							textPieces[i].myText.text += " </color><color=white>";
						} else {
							textPieces[i].myText.text += " </color><color=red>";
						}
						
						if ( newStatusEffect.infiniteTime == true ){
							textPieces[i].myText.text += "</color>";
						} else {
							textPieces[i].myText.text += (newStatusEffect.curTime+1) + "</color>";
						}
						
						if ( newStatusEffect.statusEffectName.Contains("InDebt") ){
							textPieces[i].myText.text += " <color=white>$" + agent.CalculateDebt() + "</color>";
						}
						
						newStatusEffect.onDisplay = true;
					} else {
						textPieces[i].myText.text = priorText;
					}
				} else {
					Trait newTrait = textPieces[i].trait;
					bool playerHasTraitYet = false;
					
					// A trait shows only when it was added in game and the agent has no status
					// effect of the same name.
					if ( newTrait.addedInGame == false ){ playerHasTraitYet = true; }
					if ( statusEffects.hasStatusEffect(newTrait.traitName) == true ){ playerHasTraitYet = true; }
					
					if ( playerHasTraitYet == false ){
						string statusEffectNameText = gc.nameDB.GetName(newTrait.traitName, "StatusEffect");
						textPieces[i].myText.text += "<color=cyan>" + statusEffectNameText + "</color>";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Single-text variant: it builds every line into statusEffectText with newlines, reading the
	/// lists straight from StatusEffects. It chooses effects or traits by whether the object is
	/// named "StatusEffectDisplay".
	/// </summary>
	public void RefreshStatusEffectTextOld(){
		statusEffectText.text = String.Empty;
		if ( gc.levelType != "HomeBase" ){
			if ( gameObject.name == "StatusEffectDisplay" ){
				foreach ( StatusEffect newStatusEffect in statusEffects.StatusEffectList ){
					
					if ( newStatusEffect.prevTime != newStatusEffect.curTime || newStatusEffect.onDisplay == false ){
						string statusEffectNameText = gc.nameDB.GetName(newStatusEffect.statusEffectName, "StatusEffect");
						statusEffectText.text += "<color=magenta>" + statusEffectNameText;
						
						if ( newStatusEffect.curTime >= 10 ){
							statusEffectText.text += " </color><color=white>";
						} else {
							statusEffectText.text += " </color><color=red>";
						}
						
						if ( newStatusEffect.infiniteTime == true ){
							statusEffectText.text += "</color>\n";
						} else {
							statusEffectText.text += (newStatusEffect.curTime+1) + "</color>\n";
						}
						
						newStatusEffect.onDisplay = true;
					}
				}
				
			} else {
				foreach ( Trait newTrait in statusEffects.TraitList ){
					bool playerHasTraitYet = false;
					
					if ( newTrait.addedInGame == false ){ playerHasTraitYet = true; }
					if ( statusEffects.hasStatusEffect(newTrait.traitName) == true ){ playerHasTraitYet = true; }
					
					if ( playerHasTraitYet == false ){
						string statusEffectNameText = gc.nameDB.GetName(newTrait.traitName, "StatusEffect");
						statusEffectText.text += "<color=cyan>" + statusEffectNameText + "</color>\n";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Skipped while timeScale is 0. The factor 0.2*deltaTime*60 covers about a fifth of the
	/// remaining distance per frame at 60 fps. Dividing by timeScale cancels the scaling in
	/// deltaTime, so at timeScale 0.5 the factor doubles and the speed is kept.
	/// </summary>
	public void Update () {
		if ( Time.timeScale != 0 ){
			if ( agent.mainGUI.openedInventory == true ){
				
				// A trait display always slides with the inventory; a status display slides only
				// for a non-keyboard controller with more than one piece.
				if ( gameObject.name == "TraitDisplay" ){
					tr.localPosition = Vector3.Lerp(tr.localPosition, modPosition, (0.2f*Time.deltaTime*60.0f) * (1/Time.timeScale));
				} else {
					if ( agent.controllerType != "Keyboard" && textPieces.Count > 1 ){
						tr.localPosition = Vector3.Lerp(tr.localPosition, modPosition, (0.2f*Time.deltaTime*60.0f) * (1/Time.timeScale));
					}
				}
				
			} else {
				tr.localPosition = Vector3.Lerp(tr.localPosition, originalPosition, (0.2f*Time.deltaTime*60.0f) * (1/Time.timeScale));
			}
			
			// Alpha 0 hides the whole panel behind the character sheet or the big image.
			if ( agent.mainGUI.openedCharacterSheet == true || agent.mainGUI.openedBigImage == true ){
				canvasGroup.alpha = 0.0f;
			} else {
				canvasGroup.alpha = 1.0f;
			}
			
			// Update Texts
			for ( int i = 0; i < textPieces.Count; i++ ){
				// Live pieces head for slot i+1 at the visible x, so the order in the list sets
				// their stacking.
				if ( textPieces[i].isDone == false ){
					textPieces[i].tr.localPosition = Vector3.Lerp(textPieces[i].tr.localPosition, new Vector3(pieceXPosition2, pieceYPosition + ((i+1) * -pieceYSeparation ), 0.0f), (0.2f*Time.deltaTime*60.0f) * (1/Time.timeScale));
				} else {
					textPieces[i].tr.localPosition = Vector3.Lerp(textPieces[i].tr.localPosition, new Vector3(pieceXPosition, pieceYPosition + ((i+1) * -pieceYSeparation ), 0.0f), (0.2f*Time.deltaTime*60.0f) * (1/Time.timeScale));
					// A done piece is recycled once it comes within 20 units of the spawn x,
					// measured toward that player's side. i-- keeps the loop on the element that
					// moved into this index.
					if ( agent.isPlayer == 1 ){ 
						if ( textPieces[i].tr.localPosition.x < pieceXPosition + 20.0f ){
							DestroyDisplayPiece(textPieces[i]);
							i--;
							continue;
						}
					}
					if ( agent.isPlayer == 2 ){ 
						if ( textPieces[i].tr.localPosition.x > pieceXPosition - 20.0f ){
							DestroyDisplayPiece(textPieces[i]);
							i--;
						}
					}
				}
				
			}
		}
	}
}
