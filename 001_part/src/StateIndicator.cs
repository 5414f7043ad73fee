/*
 * Displays a state icon or animation, such as battle, search, flee, sleep or dizzy stars, above
 * one playfield object and follows it. SetupStateIndicator caches references and loads sprites
 * once, and PlayAnim switches the icon and animator state. StateIndicatorOff, called directly or
 * through the Wait1Second coroutine, hides everything, clears the target's stateIndicator
 * reference and recycles the object. playfieldObject must be assigned before the first LateUpdate,
 * which reads it without a null check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StateIndicator : MonoBehaviour {

	GameController gc;
	public PlayfieldObject playfieldObject;

	public tk2dSprite spr;
	public SpriteRenderer spriteRenderer;
	public MeshRenderer meshRenderer;
	public Image image;
	public Animator animator;
	public Animation myAnimation;
	public Transform tr;
	public Canvas canvas;
	public Sprite startBattleSpr;
	public Sprite searchSpr;
	public Sprite fleeSpr;
	public Sprite sleepSpr;
	public Sprite musicNotesSpr;
	public Sprite highVolumeSpr;
	public string curAnim = "NoAnim";
	public bool setSearchToNoAnim;
	public bool setupStateIndicator;

	public GameObject dizzyStars1;
	public GameObject dizzyStars2;


	void Awake () {
		SetupStateIndicator();
	}

	void OnEnable () {
	}

	void OnDisable () {
	}

	void Start () {

	}

	public void SetupStateIndicator(){

		// The setupStateIndicator guard makes the calls from Awake and from other code load
		// sprites and references only once.
		if(!setupStateIndicator){
			gc = GameController.gameController;
			animator = GetComponent<Animator>();
			startBattleSpr = Resources.Load<Sprite>("ExclamationRed");
			searchSpr = Resources.Load<Sprite>("QuestionRed");
			fleeSpr = Resources.Load<Sprite>("Flee");
			sleepSpr = Resources.Load<Sprite>("SleepZ");
			musicNotesSpr = Resources.Load<Sprite>("MusicNote");
			highVolumeSpr = Resources.Load<Sprite>("HighVolume");
			tr = transform;
			image = transform.GetChild(0).GetComponent<Image>();
			setupStateIndicator = true;
		}
	}

	public void PlayAnim(string myAnim){
		//if 'Search' and animation not complete, don't change animation
		if(setSearchToNoAnim){
			if(myAnim != "Search"){
				setSearchToNoAnim = false;
			}
			if(curAnim == "Search"){
				myAnim = "NoAnim";
			}
		}

		// The image is enabled and the animator reset for every request, NoAnim included; dizzy
		// star requests leave the current sprite in place.
		image.enabled = true;
		animator.Play("NoAnim");
		curAnim = myAnim;

		switch(myAnim){
		
			case "NoAnim":
				animator.Play("NoAnim");
				break;

			case "StartBattle":
				image.sprite = startBattleSpr;
				image.color = Color.white;
				animator.speed = 2;
				animator.Play("StartBattle");
				break;

			case "Flee":
				image.sprite = fleeSpr;
				image.color = Color.white;
				animator.speed = 4;
				animator.Play("Flee");
				break;

			case "MusicNotes":
				image.sprite = musicNotesSpr;
				image.color = Color.white;
				animator.speed = 2;
				// Music notes reuse the sleep clip at double speed.
				animator.Play("SleepZAnim");
				break;

			case "HighVolume":
				image.sprite = highVolumeSpr;
				image.color = Color.white;
				animator.speed = 2;
				animator.Play("HighVolume");
				break;

			case "HighVolumeRepeating":
				image.sprite = highVolumeSpr;
				image.color = Color.white;
				animator.speed = 2;
				animator.Play("HighVolumeRepeating");
				break;

			case "Search":
				image.sprite = searchSpr;
				image.color = Color.white;
				animator.speed = 2;
				animator.Play("Search");
				break;

			case "SearchStatic":
				image.sprite = searchSpr;
				image.color = Color.white;
				animator.speed = 2;
				animator.Play("SearchStatic");
				break;

			case "Sleep":
				image.sprite = sleepSpr;
				image.color = Color.white;
				animator.speed = 1;
				animator.Play("SleepZAnim");
				break;

			case "DizzyStars":
				dizzyStars1 = (GameObject) Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0, 0, 0));
				dizzyStars1.transform.SetParent(tr);
				dizzyStars1.transform.localScale = Vector3.one;
				dizzyStars1.transform.localPosition = new Vector3(0, -40, 0);

				dizzyStars2 = (GameObject) Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0, 0, 0));
				dizzyStars2.transform.SetParent(tr);
				dizzyStars2.transform.localScale = Vector3.one;
				dizzyStars2.transform.localPosition = new Vector3(0, -40, 0);
				// The two star objects sit at the same spot, and the second starts 25% into its
				// clip so they are out of phase; DizzyStarsHigh differs only in using local y −10
				// instead of −40.
				dizzyStars2.GetComponent<Animator>().Play("DizzyStars",-1, .25f);
				break;

			case "DizzyStarsHigh":
				dizzyStars1 = (GameObject) Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0, 0, 0));
				dizzyStars1.transform.SetParent(tr);
				dizzyStars1.transform.localScale = Vector3.one;
				dizzyStars1.transform.localPosition = new Vector3(0, -10, 0);

				dizzyStars2 = (GameObject) Instantiate(gc.spawnerMain.dizzyStarsPrefab, tr.position, Quaternion.Euler(0, 0, 0));
				dizzyStars2.transform.SetParent(tr);
				dizzyStars2.transform.localScale = Vector3.one;
				dizzyStars2.transform.localPosition = new Vector3(0, -10, 0);
				dizzyStars2.GetComponent<Animator>().Play("DizzyStars",-1, .25f);
				break;

			default:
				break;
				
		}
	}

	/// <summary>
	/// Must be started with StartCoroutine, and turns the indicator off one second later.
	/// </summary>
	public IEnumerator Wait1Second(){
		yield return new WaitForSeconds(1);
		StateIndicatorOff();
	}

	public void StateIndicatorOff(){
		image.enabled = false;
		animator.Play("NoAnim");
		playfieldObject.stateIndicator = null;
		curAnim = "NoAnim";
		// Only the first reference is checked, since PlayAnim creates both together.
		if(dizzyStars1 != null){
			Destroy(dizzyStars1);
			Destroy(dizzyStars2);
		}
		DestroyMe();
	}

	public void DestroyMe(){
		gameObject.Recycle();
	}

	void LateUpdate(){
		// Height above the target is .64 times its sprite's x scale, and the scale is forced back
		// to 1 each frame.
		tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + (.64f * playfieldObject.objectSprite.tr.localScale.x), playfieldObject.tr.position.z);
		tr.localScale = new Vector3(1,1,1);
	}
}
