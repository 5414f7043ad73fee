/*
 * Shows a popup icon above one playfield object for a special ability and keeps it following that
 * object. ShowIndicator picks a sprite and tint and restarts the popup animation, Revert hides it,
 * and LateUpdate moves the indicator while a target is set. The sprites are static, loaded from
 * Resources in Awake and shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialAbilityIndicator : MonoBehaviour {

	GameController gc;
	public PlayfieldObject playfieldObject;

	public tk2dSprite spr;
	public SpriteRenderer spriteRenderer;
	public MeshRenderer meshRenderer;
	public Image image;
	public Animator animator;
	public Transform tr;
	public Canvas canvas;
	public static Sprite chloroformSpr;
	public static Sprite arrestSpr;
	public static Sprite biteSpr;
	public static Sprite tossSpr;
	public static Sprite possessSpr;
	public static Sprite stealSpr;

	void Awake () {
		gc = GameController.gameController;
		chloroformSpr = Resources.Load<Sprite>("ChloroformHankie");
		arrestSpr = Resources.Load<Sprite>("Handcuffs");
		biteSpr = Resources.Load<Sprite>("Bite");
		tossSpr = Resources.Load<Sprite>("Toss");
		possessSpr = Resources.Load<Sprite>("Possess");
		stealSpr = Resources.Load<Sprite>("StealingGlove");
		animator = GetComponent<Animator>();
		tr = transform;
		image = transform.GetChild(0).GetComponent<Image>();
		image.enabled = false;
	}

	public void ShowIndicator(PlayfieldObject myObject, string specialAbilityType){
		ShowIndicator(myObject, specialAbilityType, string.Empty);
	}
	public void ShowIndicator(PlayfieldObject myObject, string specialAbilityType, string extraInfo){

		// A repeated call for the object already shown does nothing, so calling this every frame
		// doesn't restart the popup; an unknown ability type keeps the previous sprite.
		if(playfieldObject != myObject || !image.enabled){
			
			switch(specialAbilityType){
				case "Chloroform":
					image.sprite = chloroformSpr;
					break;
				case "Handcuffs":
					image.sprite = arrestSpr;
					break;
				case "Bite":
					image.sprite = biteSpr;
					break;
				case "Toss":
					image.sprite = tossSpr;
					break;
				case "Possess":
					image.sprite = possessSpr;
					break;
				case "Steal":
					image.sprite = stealSpr;
					break;
				default:
					break;
			}

			switch(extraInfo){
				case "Innocent":
					// Innocent tints the icon light red; Guilty and any other value reset it to
					// white.
					image.color = new Color32(255, 128, 128, 255);
					break;
				case "Guilty":
					image.color = Color.white;
					break;
				default:
					image.color = Color.white;
					break;
			}

			image.enabled = true;
			playfieldObject = myObject;
			animator.Play("SpecialAbilityPopup", 0, 0f);
		}
	}
		
	public void Revert(){
		image.enabled = false;
		playfieldObject = null;
	}

	void LateUpdate(){
		if(playfieldObject != null){
			if(playfieldObject.playfieldObjectType == "Agent"){
				Agent agent = (Agent) playfieldObject;
				// Agents get an offset scaled by their sprite's x scale, .8 units at scale 1 and
				// 1.2 at scale 1.5, while other objects use a fixed .64. Running in LateUpdate
				// puts it after the target's Update movement for the frame.
				tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + (.8f * agent.agentSpriteTransform.localScale.x), playfieldObject.tr.position.z);
			}
			else{
				tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + .64f, playfieldObject.tr.position.z);
			}
		}
	}
}
