// Stand-in for 2D Toolkit's tile map (tk2dTileMap): a grid of 0.16 x 0.16 tiles; tile (0, 0) has its corner at the map's position.
using UnityEngine;

public class tk2dTileMap : Behaviour
{
	public const float TileSize = 0.16f;

	public Vector3 GetTilePosition(int x, int y) =>
		transform.position + new Vector3(x * TileSize, y * TileSize, 0f);

	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 local = position - transform.position;
		x = (int)System.Math.Floor(local.x / TileSize);
		y = (int)System.Math.Floor(local.y / TileSize);
		return x >= 0 && y >= 0;
	}
}
