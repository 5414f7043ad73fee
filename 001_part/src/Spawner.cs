using UnityEngine;

// A level-generation placeholder inside a chunk: when the level is built, spawn turns it into its content (an object,
// wall tiles, a patrol point) and it goes. Its sprite, one tile scaled by localScale, marks the area it covers.
public class Spawner : MonoBehaviour
{
	public GameController gc;
	public TileInfo tileInfo;
	public tk2dTileMap tilemapWalls;
	public tk2dTileMap tilemapFloors;
	public tk2dTileMap tilemapFloors2;
	public RandomSelection rnd;
	public LoadLevel loadLevel;

	public string spawnerType = string.Empty;
	public string type = string.Empty;
	public bool spawned;
	public int startingChunk;
	public int scenarioChoice;
	public int ownerID;
	public int ownedByID;
	public int extraVar;
	public bool important;
	public bool skipRotations;
	public GameObject objectRealPrefab;

	protected virtual void Awake()
	{
		// Every field below is read through gc, so GameController.gameController must already be
		// set when a spawner wakes; otherwise this throws.
		gc = GameController.gameController;
		tileInfo = gc.tileInfo;
		tilemapWalls = tileInfo.tilemapWalls;
		tilemapFloors = tileInfo.tilemapFloors;
		tilemapFloors2 = tileInfo.tilemapFloors2;
		rnd = gc.GetComponent<RandomSelection>();
		loadLevel = gc.loadLevel;

		// The placeholder sprite (one tile) that gives the spawner's area
		if (GetComponent<Renderer>() == null)
		{
			SpriteRenderer area = gameObject.AddComponent<SpriteRenderer>();
			area.localBounds = new Bounds(Vector3.zero, new Vector3(TileInfo.tileSize, TileInfo.tileSize, 0f));
		}
	}
//---

	// A spawner with nothing of its own to make just goes.
	public virtual void spawn(string spawnName)
	{
		// Destroy only takes effect at the end of the frame, so the flag can still be read for the
		// rest of this one.
		spawned = true;
		Destroy(gameObject);
	}
}
