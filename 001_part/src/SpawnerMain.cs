/*
 * Loads the shared materials and prefabs from Resources once, on wake, and makes sure each prefab
 * carries the components and children its scripts look up. After that it is the factory other code
 * calls for agents, noises, explosions, particles, indicators, texts, dangers, items and lights.
 * Particle effects and state indicators come from the pool through Spawn and go back through
 * Recycle. The rest are instantiated or built fresh, and the short-lived ones are destroyed on a
 * timer. Each danger zone made here is added to dangerList, which InDanger walks to say whether a
 * point is dangerous.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

// The game's spawning service (gc.spawnerMain): it holds the prefabs and shared materials, and makes agents,
// explosions, noises, particles, state icons, status texts, danger zones and spilled items.
public class SpawnerMain : MonoBehaviour
{
	GameController gc;

	public SoundHelper soundHelperPrefab;
	public GameObject dizzyStarsPrefab;
	public GameObject statusEffectDisplayPiecePrefab;
	public GameObject floorPenaltyPrefab;
	public GameObject holePrefab;
	public GameObject agentPrefab;
	public GameObject explosionPrefab;
	public GameObject noisePrefab;
	public GameObject stateIndicatorPrefab;
	public GameObject itemPrefab;

	public bool setMeleeMaterials;
	public Material agentsMaterial;
	public Material itemsMaterial;
	public Material objectRealsMaterial;
	public Material meleeArm1Off;
	public Material meleeArm2Off;
	public Material meleeOff;
	public Material meleeArm1LightUp;
	public Material meleeArm2LightUp;
	public Material meleeLightUp;

	/// <summary>
	/// SpawnDanger adds every zone it makes. A destroyed Danger compares equal to null in Unity,
	/// which is why InDanger checks each entry before using it.
	/// </summary>
	public List<Danger> dangerList = new List<Danger>();
	/// <summary>
	/// Bumped before use, so the first explosion gets ID 1.
	/// </summary>
	public int explosionCount;

	/// <summary>
	/// Seconds before any effect other than MeleeTrail is stopped and sent back to the pool.
	/// </summary>
	const float particleLife = 2f;

	void Awake()
	{
		gc = GameController.gameController;

		agentsMaterial = Resources.Load<Material>("AgentsMaterial");
		itemsMaterial = Resources.Load<Material>("ItemsMaterial");
		objectRealsMaterial = Resources.Load<Material>("ObjectRealsMaterial");

		// The prefabs, with the parts their scripts look up when they wake
		GameObject soundHelperObject = Resources.Load<GameObject>("SoundHelper");
		Part<AudioSource>(soundHelperObject);
		soundHelperPrefab = soundHelperObject.GetComponent<SoundHelper>();

		dizzyStarsPrefab = Resources.Load<GameObject>("DizzyStars");
		Part<Animator>(dizzyStarsPrefab);

		statusEffectDisplayPiecePrefab = Resources.Load<GameObject>("StatusEffectDisplayPiece");
		Part<Text>(statusEffectDisplayPiecePrefab);

		floorPenaltyPrefab = Resources.Load<GameObject>("FloorPenalty");
		Part<Pathfinding.GraphUpdateScene>(floorPenaltyPrefab);

		holePrefab = Resources.Load<GameObject>("Hole");
		// The hole and its HoleNoWalkZone child both become triggers, so they report overlaps
		// without blocking movement physically.
		Part<BoxCollider2D>(holePrefab).isTrigger = true;
		Part<BoxCollider2D>(Child(holePrefab, "HoleNoWalkZone")).isTrigger = true;

		stateIndicatorPrefab = Resources.Load<GameObject>("StateIndicator");
		Part<Animator>(stateIndicatorPrefab);
		Part<Image>(Child(stateIndicatorPrefab, "Image"));

		explosionPrefab = Resources.Load<GameObject>("Explosion");
		// Called only to make sure the ExplosionHelper child exists; the returned object is not
		// needed here.
		Child(explosionPrefab, "ExplosionHelper");
		Part<CircleCollider2D>(explosionPrefab).isTrigger = true;
		Explosion explosionScript = explosionPrefab.GetComponent<Explosion>();
		// Both masks cover every layer except layer 1.
		explosionScript.myLayerMask = ~(1 << 1);
		explosionScript.myLayerMaskOther = ~(1 << 1);

		agentPrefab = Resources.Load<GameObject>("Agent");
		noisePrefab = Resources.Load<GameObject>("Noise");
		itemPrefab = Resources.Load<GameObject>("Item");
	}
//---

	public static T Part<T>(GameObject owner) where T : Component
	{
		// Returns the existing component if there is one, so calling this again never adds a
		// second copy.
		T part = owner.GetComponent<T>();
		if (part == null)
			part = owner.AddComponent<T>();
		return part;
	}
//---

	public static GameObject Child(GameObject owner, string childName)
	{
		// A plain name makes Find search only direct children. A missing child is created under
		// the owner with worldPositionStays false, so it sits at the owner's local origin.
		Transform childTr = owner.transform.Find(childName);
		if (childTr != null)
			return childTr.gameObject;
		GameObject child = new GameObject(childName);
		child.transform.SetParent(owner.transform, false);
		return child;
	}
//---

	public Agent SpawnAgent(Vector3 spawnPos, PlayfieldObject spawnerObject, string agentName)
	{
		GameObject newAgentObject = (GameObject)Instantiate(agentPrefab, spawnPos, Quaternion.Euler(0f, 0f, 0f));
		Agent newAgent = newAgentObject.GetComponent<Agent>();
		newAgent.agentName = agentName;
		// The UID makes names unique, for example agentName "Guard" with UID 12 gives "Guard
		// (12)".
		newAgentObject.name = agentName + " (" + newAgent.UID + ")";
		// The agent is added only when it is not already listed, so it appears in the list once.
		if (!gc.agentList.Contains(newAgent))
			gc.agentList.Add(newAgent);
		return newAgent;
	}
//---

	public Noise SpawnNoise(Vector3 noisePos, float volume, PlayfieldObject noiseObject, string noiseType, Agent noiseAgent = null)
	{
		GameObject newNoiseObject = (GameObject)Instantiate(noisePrefab, noisePos, Quaternion.Euler(0f, 0f, 0f));
		Noise newNoise = newNoiseObject.GetComponent<Noise>();
		newNoiseObject.name = "Noise";
		// A null type falls back to "Normal".
		newNoise.noiseType = noiseType ?? "Normal";
		newNoise.noiseObject = noiseObject;
		newNoise.noiseAgent = noiseAgent;
		// With no agent given, the noise object itself counts as the agent when it is one;
		// otherwise noiseAgent stays null.
		if (newNoise.noiseAgent == null)
			newNoise.noiseAgent = noiseObject as Agent;
		return newNoise;
	}
//---

	public GameObject SpawnParticleEffect(string particleType, Vector3 particlePos, float particleAngle = 0f, Transform parentTr = null)
	{
		// The prefab is loaded by the type name on every call. Part makes sure it has a
		// ParticleSystem, so the GetComponent after Spawn finds one.
		GameObject particlePrefab = Resources.Load<GameObject>(particleType);
		Part<ParticleSystem>(particlePrefab);

		GameObject particles = particlePrefab.Spawn(particlePos, Quaternion.Euler(0f, 0f, particleAngle));
		particles.name = particleType;
		// A null parent puts the effect at the scene root. Keeping the world position preserves
		// the spawn point, and the scale is reset afterwards so a scaled parent doesn't shrink or
		// grow it.
		particles.transform.SetParent(parentTr, true);
		particles.transform.localScale = Vector3.one;
		particles.GetComponent<ParticleSystem>().Play();

		// The melee trail is stopped and recycled by its melee; the others go when they have played
		if (particleType != "MeleeTrail")
			StartCoroutine(RecycleParticles(particles));
		return particles;
	}
//---

	IEnumerator RecycleParticles(GameObject particles)
	{
		yield return new WaitForSeconds(particleLife);
		// Skips effects destroyed or already recycled (inactive) during the wait, so nothing is
		// recycled twice.
		if (particles != null && particles.activeSelf)
		{
			particles.GetComponent<ParticleSystem>().Stop();
			particles.Recycle();
		}
	}
//---

	public StateIndicator SpawnStateIndicator(PlayfieldObject myObject, string animType)
	{
		// Each object keeps one indicator. An existing one is reused; otherwise one is spawned,
		// set up and linked both ways before the animation plays.
		StateIndicator stateIndicator = myObject.stateIndicator;
		if (stateIndicator == null)
		{
			GameObject stateIndicatorObject = stateIndicatorPrefab.Spawn(myObject.tr.position, Quaternion.Euler(0f, 0f, 0f));
			stateIndicator = stateIndicatorObject.GetComponent<StateIndicator>();
			stateIndicator.SetupStateIndicator();
			stateIndicator.playfieldObject = myObject;
			myObject.stateIndicator = stateIndicator;
		}
		stateIndicator.PlayAnim(animType);
		return stateIndicator;
	}
//---

	public void SpawnStatusText(PlayfieldObject myObject, string textType, string myText)
	{
		GameObject statusTextObject = new GameObject("StatusText");
		// Placed one tile (0.64) above the object and removed after 2 seconds.
		statusTextObject.transform.position = new Vector3(myObject.tr.position.x, myObject.tr.position.y + 0.64f, myObject.tr.position.z);
		statusTextObject.transform.SetParent(gc.worldSpaceGUI.transform);
		Text statusText = statusTextObject.AddComponent<Text>();
		statusText.text = myText;
		Destroy(statusTextObject, 2f);
	}
//---

	public Explosion SpawnExplosion(Agent causerAgent, Vector3 explosionPos, string explosionType, bool immediateHit)
	{
		GameObject newExplosionObject = (GameObject)Instantiate(explosionPrefab, explosionPos, Quaternion.Euler(0f, 0f, 0f));
		Explosion newExplosion = newExplosionObject.GetComponent<Explosion>();
		newExplosion.agent = causerAgent;
		newExplosion.explosionType = explosionType;
		explosionCount++;
		newExplosion.explosionID = explosionCount;
		newExplosionObject.name = "Explosion (" + explosionType + ")";
		newExplosion.SetupExplosion(immediateHit);
		return newExplosion;
	}
//---

	public Danger SpawnDanger(PlayfieldObject dangerObject, string dangerType, string dangerSize)
	{
		GameObject newDangerObject = new GameObject("Danger (" + dangerType + ")");
		newDangerObject.transform.position = dangerObject.tr.position;
		Danger newDanger = newDangerObject.AddComponent<Danger>();
		newDanger.dangerObject = dangerObject;
		newDanger.dangerSize = dangerSize;
		// Sizes in world units: Huge 10.24 (16 tiles), Big 3.84 (6 tiles), any other size 2.56 (4
		// tiles). HoleSize uses the object's box collider, or one tile when it has none.
		switch (dangerSize)
		{
			case "Huge":
				newDanger.size = new Vector2(10.24f, 10.24f);
				break;
			case "Big":
				newDanger.size = new Vector2(3.84f, 3.84f);
				break;
			case "HoleSize":
				BoxCollider2D holeCollider = dangerObject.GetComponent<BoxCollider2D>();
				newDanger.size = holeCollider != null ? holeCollider.size : new Vector2(0.64f, 0.64f);
				break;
			default:
				newDanger.size = new Vector2(2.56f, 2.56f);
				break;
		}
		dangerList.Add(newDanger);
		return newDanger;
	}
//---

	// The point lies in a danger zone.
	public bool InDanger(Vector3 myPos)
	{
		for (int i = 0; i < dangerList.Count; i++)
		{
			if (dangerList[i] != null && dangerList[i].Contains(myPos))
				return true;
		}
		return false;
	}
//---

	public void SpawnUIAnim(string animType, Vector3 animPos, Sprite animSprite, MainGUI myMainGUI)
	{
		GameObject uiAnimObject = new GameObject("UIAnim (" + animType + ")");
		uiAnimObject.transform.SetParent(myMainGUI.transform, false);
		// Set after parenting, so animPos is kept as a world position.
		uiAnimObject.transform.position = animPos;
		uiAnimObject.AddComponent<Image>().sprite = animSprite;
		Destroy(uiAnimObject, 0.5f);
	}
//---

	public Item SpillItem(Vector3 spillPos, InvItem invItem)
	{
		GameObject newItemObject = (GameObject)Instantiate(itemPrefab, spillPos, Quaternion.Euler(0f, 0f, 0f));
		Item newItem = newItemObject.GetComponent<Item>();
		newItem.invItem = invItem;
		// Marks the item as freshly dropped from an inventory rather than placed by the level.
		newItem.justSpilled = true;
		return newItem;
	}
//---

	public void SpawnLightTemp(Vector3 lightPos, PlayfieldObject lightObject, string lightType)
	{
		GameObject lightTempObject = new GameObject("LightTemp (" + lightType + ")");
		lightTempObject.transform.position = lightPos;
		Destroy(lightTempObject, 0.2f);
	}
//---

	// An object that gives light gets its light.
	public void SetLighting(ObjectReal objectReal)
	{
		// Objects marked noLight, and objects that already have an ObjectLight child, are skipped,
		// so repeated calls add at most one light.
		if (objectReal.noLight || objectReal.tr.Find("ObjectLight") != null)
			return;
		GameObject objectLight = new GameObject("ObjectLight");
		objectLight.transform.SetParent(objectReal.tr, false);
	}
}
