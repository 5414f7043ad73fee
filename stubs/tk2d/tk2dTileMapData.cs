// Stand-in for tk2dTileMapData (2D Toolkit): a tile map's geometry: the size of a tile and where tile (0, 0) begins,
// in the map's local space. The defaults are those of the game's level maps (tiles of 0.64 units).
using UnityEngine;

public class tk2dTileMapData
{
	public Vector3 tileSize = new Vector3(0.64f, 0.64f, 0f);
	public Vector3 tileOrigin = Vector3.zero;
}
