using UnityEngine;

/// <summary>
/// The amoeba's head; it blocks the way and takes the shape the controller works out.
/// </summary>
public class TileAmoeba : TileDynamic
{
	public void RefineTile(TileDirection dir)
	{
		direction = dir;
	}
}
