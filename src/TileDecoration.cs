using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A decoration placed on a cell of the level; all of them go when the level is torn down.
/// </summary>
public class TileDecoration : MonoBehaviour
{
	private static List<TileDecoration> _placed = new List<TileDecoration>();

	public IntVector2 tileGridPosition;

	public void InitializeGridPosition(IntVector2 pos)
	{
		tileGridPosition = pos;
		_placed.Add(this);
	}

	public static void DestroyAll()
	{
		foreach (TileDecoration decoration in _placed) {
			if (decoration != null) {
				Destroy(decoration.gameObject);
			}
		}
		_placed.Clear();
	}
}
