using UnityEngine;

/// <summary>
/// Dirt: only the miner gets in, digging it; the controller then leaves an empty tile.
/// </summary>
public class TileDirt : TileBasic
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return mover is TilePlayer;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		TriggerAppearVFX();
	}
}
