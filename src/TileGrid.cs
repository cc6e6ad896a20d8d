using System;
using UnityEngine;

/// <summary>
/// The map of a level. tiles holds TileId numbers row by row from the top row down, so
/// tiles[0] is the row at y = height - 1.
/// </summary>
[Serializable]
public class TileGrid
{
	public class DecorationInfo
	{
		public IntVector2 gridPos;
		public Vector3 scale = Vector3.one;
	}

	public int[][] tiles = new int[0][];

	public sKeyValuePair<int, DecorationInfo>[] decorations;

	public int width { get { return tiles.Length > 0 ? tiles[0].Length : 0; } }

	public int height { get { return tiles.Length; } }

	/// <summary>
	/// Cells outside the map read as solid wall.
	/// </summary>
	public TileId GetTile(IntVector2 pos)
	{
		int row = height - 1 - pos.y;
		if (pos.x < 0 || row < 0 || row >= height || tiles[row] == null || pos.x >= tiles[row].Length) {
			return TileId.Wall;
		}
		return (TileId)tiles[row][pos.x];
	}

	/// <summary>
	/// Adds amount cells of wall on every side; decorations keep their place on the map.
	/// </summary>
	public void ExpandBy(int amount)
	{
		if (amount <= 0) {
			return;
		}
		int newWidth = width + amount * 2;
		int newHeight = height + amount * 2;
		int[][] expanded = new int[newHeight][];
		for (int row = 0; row < newHeight; row++) {
			expanded[row] = new int[newWidth];
			for (int x = 0; x < newWidth; x++) {
				expanded[row][x] = (int)GetTile(new IntVector2(x - amount, newHeight - 1 - row - amount));
			}
		}
		tiles = expanded;

		if (decorations != null) {
			for (int i = 0; i < decorations.Length; i++) {
				decorations[i].Value.gridPos += new IntVector2(amount, amount);
			}
		}
	}
}
