using UnityEngine;

/// <summary>
/// Two teleports of one colour make a pair: the miner stepping onto one comes out on the other,
/// through GameController.TeleportTile once his move has ended.
/// </summary>
public class TileTeleport : TileDynamic
{
	private TileDynamic _entering;
	private TileDynamic _arriving;

	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return mover is TilePlayer;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		if (tile == _arriving) {
			_arriving = null;
			return;
		}
		_entering = tile;
	}

	protected override bool Step()
	{
		TileDynamic mover = _entering;
		_entering = null;
		if (mover == null || mover.killed || mover.tileGridPosition != tileGridPosition) {
			return false;
		}
		TileTeleport pair = FindPair();
		if (pair != null && mover.CanMoveInto(pair.tileGridPosition)) {
			pair._arriving = mover;
			mover.tileGridPositionNext = pair.tileGridPosition;
			controller.TeleportTile(mover, pair.tileGridPosition);
		}
		return false;
	}

	private TileTeleport FindPair()
	{
		for (int x = 0; x < controller.gridSizeX; x++) {
			for (int y = 0; y < controller.gridSizeY; y++) {
				foreach (TileDynamic tile in controller.GetTile(new IntVector2(x, y)).dynamicTiles) {
					TileTeleport other = tile as TileTeleport;
					if (other != null && other != this && other.tileType == tileType) {
						return other;
					}
				}
			}
		}
		return null;
	}
}
