using UnityEngine;

/// <summary>
/// A boulder; the plain kind can be pushed sideways by the miner into a free cell.
/// </summary>
public class TileBoulder : TileFalling
{
	public void Push(IntVector2 dir)
	{
		if (tileType != TileId.Boulder || _falling || killed) {
			return;
		}
		IntVector2 beyond = tileGridPosition + dir;
		if (controller.GetDestinationForDirection(this, dir) == beyond) {
			controller.MoveTile(this, beyond);
		}
	}
}
