using UnityEngine;

// A piece of the level: a square of chunkSize x chunkSize tiles centred on its position, holding its spawners as
// children. The spawners read its sector, function and facing.
public class Chunk : MonoBehaviour
{
	GameController gc;

	public int chunkSize = 16;
	public int sector;
	public string functionType = string.Empty;
	public string chunkDirX = string.Empty;
	public string chunkDirY = string.Empty;
	public int chunkRotate;

	void Awake()
	{
		gc = GameController.gameController;
		gc.tileInfo.chunkList.Add(this);
	}
//---

	void OnDestroy()
	{
		if (gc != null && gc.tileInfo != null)
			gc.tileInfo.RemoveChunk(this);
	}
//---

	// The point lies in the chunk's square.
	public bool Contains(Vector3 myPos)
	{
		float half = chunkSize * TileInfo.tileSize * 0.5f;
		Vector3 center = transform.position;
		return myPos.x >= center.x - half && myPos.x < center.x + half && myPos.y >= center.y - half && myPos.y < center.y + half;
	}
}
