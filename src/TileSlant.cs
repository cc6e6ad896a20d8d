using UnityEngine;

/// <summary>
/// A ramp: solid on the two sides its direction names, open on the others. Boulders, diamonds and
/// the miner enter through an open side; a tile inside leaves diagonally past the solid corner.
/// </summary>
public class TileSlant : TileBasic
{
	private bool IsSolid(IntVector2 side)
	{
		int bit = side.y > 0 ? 8 : side.x > 0 ? 4 : side.y < 0 ? 2 : side.x < 0 ? 1 : 0;
		return ((int)direction & bit) != 0;
	}

	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		if (!(mover is TileFalling || mover is TilePlayer)) {
			return false;
		}
		IntVector2 side = mover.tileGridPosition - tileGridPosition;
		return !IsSolid(new IntVector2(side.x, 0)) && !IsSolid(new IntVector2(0, side.y));
	}

	public override IntVector2 ExitTo(TileDynamic mover, IntVector2 direction)
	{
		if (direction.x != 0 && direction.y != 0) {
			IntVector2 middle = GetIntermediateTile(direction);
			IntVector2 dest = tileGridPosition + direction;
			bool free = middle != tileGridPosition && mover.CanMoveInto(middle) && mover.CanMoveInto(dest);
			return free ? dest : tileGridPosition;
		}
		return IsSolid(direction) ? tileGridPosition : base.ExitTo(mover, direction);
	}

	/// <summary>
	/// The cell a diagonal move out of this ramp passes through: the open horizontal side first.
	/// </summary>
	public IntVector2 GetIntermediateTile(IntVector2 delta)
	{
		IntVector2 horizontal = new IntVector2(delta.x, 0);
		IntVector2 vertical = new IntVector2(0, delta.y);
		if (!IsSolid(horizontal)) {
			return tileGridPosition + horizontal;
		}
		if (!IsSolid(vertical)) {
			return tileGridPosition + vertical;
		}
		return tileGridPosition;
	}

	/// <summary>
	/// The way a falling tile slides off: down and toward the open side.
	/// </summary>
	public IntVector2 SlideDirection()
	{
		return new IntVector2(IsSolid(IntVector2.left) ? 1 : -1, -1);
	}
}
