using UnityEngine;

/// <summary>
/// A power-up lying on the board; the miner walking into it sets it off through the
/// PowerUpManager.
/// </summary>
public class TilePowerup : TileDynamic
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return mover is TilePlayer;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		if (tile is TilePlayer && !killed) {
			controller.Kill(this, tile);
			controller.GetPowerUpManager().Collect(tile.gameObject, this);
		}
	}
}
