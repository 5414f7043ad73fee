using UnityEngine;

// One tile of the level's tile map (TileInfo.tileArray). A tile whose wallMaterial is set holds a wall; TileInfo keeps
// the wall's collider in step with it.
public class TileData
{
	public TileInfo tileInfo;
	public int posX;
	public int posY;

	string myWallMaterial = string.Empty;
	public int wallMaterialOffset;
	public int wallMaterialOffsetTop;
	public bool wallFrontVariation;
	public string wallSide = string.Empty;
	public bool isNearDoorGeneral;

	bool myHole;
	public string floorMaterial = string.Empty;
	public int floorMaterialOffset;

	public TileData(TileInfo tileInfo, int posX, int posY)
	{
		this.tileInfo = tileInfo;
		this.posX = posX;
		this.posY = posY;
	}
//---

	public string wallMaterial
	{
		get { return myWallMaterial; }
		set
		{
			myWallMaterial = value ?? string.Empty;
			tileInfo.RefreshWall(this);
		}
	}
//---

	public bool hole
	{
		get { return myHole; }
		set
		{
			myHole = value;
			tileInfo.RefreshWall(this);
		}
	}
}
