using UnityEngine;

/// <summary>
/// The exit: closed (EndClosed) until enough diamonds are collected, then the miner entering it
/// ends the level.
/// </summary>
public class TileEnd : TileBasic
{
	public int DiamondsToComplete;

	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return mover is TilePlayer && tileType == TileId.End;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		if (tile is TilePlayer && tileType == TileId.End && controller.CanEndLevel()) {
			controller.EndLevel();
		}
	}
}
