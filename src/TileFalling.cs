using UnityEngine;

/// <summary>
/// Boulders and diamonds: while the controller applies gravity they fall a cell a step, slide
/// down off a slant, and kill the miner or an enemy they fall onto.
/// </summary>
public class TileFalling : TileDynamic
{
	protected bool _falling;

	public override void InitializeGridPosition(IntVector2 pos)
	{
		base.InitializeGridPosition(pos);
		_falling = false;
	}

	protected override bool Step()
	{
		if (!controller.ApplyGravity) {
			return false;
		}
		if (_falling) {
			TileSet below = controller.GetTile(tileGridPosition + IntVector2.down);
			for (int i = 0; below.dynamicTiles != null && i < below.dynamicTiles.Count; i++) {
				TileDynamic victim = below.dynamicTiles[i];
				if (victim is TilePlayer || victim is TileEnemy) {
					controller.Kill(victim, this);
				}
			}
		}
		IntVector2 dest = controller.GetDestinationForDirection(this, IntVector2.down);
		TileSlant slant = controller.GetTile(tileGridPosition).staticTile as TileSlant;
		if (dest == tileGridPosition && slant != null) {
			dest = controller.GetDestinationForDirection(this, slant.SlideDirection());
		}
		_falling = dest != tileGridPosition;
		if (_falling) {
			controller.MoveTile(this, dest);
		}
		return _falling;
	}
}
