using UnityEngine;

/// <summary>
/// A body cell of the amoeba; it blocks the way and takes the shape the controller works out.
/// </summary>
public class TileAmoebaBody : TileDynamic
{
	public void RefineTile(TileDirection dir)
	{
		direction = dir;
	}
}
