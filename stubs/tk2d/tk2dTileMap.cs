// Stand-in for tk2dTileMap (2D Toolkit): a grid of tiles in layers; each cell holds a tile id (-1 = empty). Nothing is
// drawn. The default size is that of the game's level maps (160 × 160).
using System.Collections.Generic;
using UnityEngine;

public class tk2dTileMap : MonoBehaviour
{
	public int width = 160;
	public int height = 160;
	public tk2dTileMapData data = new tk2dTileMapData();

	Dictionary<int, int[,]> layers = new Dictionary<int, int[,]>();

	// The cell under a world position; false when it lies outside the map.
	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 local = transform.InverseTransformPoint(position);
		x = (int)System.Math.Floor((local.x - data.tileOrigin.x) / data.tileSize.x);
		y = (int)System.Math.Floor((local.y - data.tileOrigin.y) / data.tileSize.y);
		return x >= 0 && x < width && y >= 0 && y < height;
	}

	public void SetTile(int x, int y, int layer, int tile)
	{
		if (x < 0 || x >= width || y < 0 || y >= height)
			return;
		Layer(layer)[x, y] = tile;
	}

	public int GetTile(int x, int y, int layer)
	{
		if (x < 0 || x >= width || y < 0 || y >= height)
			return -1;
		return Layer(layer)[x, y];
	}

	int[,] Layer(int layer)
	{
		int[,] cells;
		if (!layers.TryGetValue(layer, out cells) || cells.GetLength(0) != width || cells.GetLength(1) != height)
		{
			cells = new int[width, height];
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
					cells[i, j] = -1;
			}
			layers[layer] = cells;
		}
		return cells;
	}
}
