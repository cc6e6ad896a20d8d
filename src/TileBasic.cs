using UnityEngine;

/// <summary>
/// A tile of one grid cell. Each cell holds one static tile (dirt, empty, wall, exit, slant) and
/// any number of dynamic ones (TileDynamic) on it; the controller moves, enters and kills them.
/// </summary>
public class TileBasic : MonoBehaviour
{
	public GameController controller;
	public TileId tileType;
	public TileDirection direction;
	public IntVector2 tileGridPosition;
	public bool refine;
	public bool killed;

	/// <summary>
	/// Marks the tile killed, once; returns the delay before the controller takes it away.
	/// </summary>
	public float KillTile()
	{
		if (killed) {
			return 0f;
		}
		killed = true;
		return OnKilled();
	}

	/// <summary>
	/// Called as the controller takes the tile off the board; a static tile has just been replaced
	/// by an empty one, whose edges and its neighbours' are redrawn.
	/// </summary>
	public void OnBuried()
	{
		if (!(this is TileDynamic)) {
			controller.RefineSurroundingTiles(tileGridPosition);
		}
	}

	public void TriggerAppearVFX()
	{
		VFXPoolManager.GetInstance().TriggerDirt(transform.position, Quaternion.identity);
	}

	public virtual void InitializeGridPosition(IntVector2 pos)
	{
		tileGridPosition = pos;
		killed = false;
	}

	public virtual bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return true;
	}

	protected virtual float OnKilled()
	{
		return 0f;
	}

	public virtual void OnDynamicTileEnter(TileDynamic tile)
	{
	}

	public virtual void OnDynamicTileExit(TileDynamic tile)
	{
	}

	/// <summary>
	/// The cell a mover standing on this tile reaches going in direction: the next cell if it may
	/// enter it, else its own.
	/// </summary>
	public virtual IntVector2 ExitTo(TileDynamic mover, IntVector2 direction)
	{
		IntVector2 next = tileGridPosition + direction;
		return mover.CanMoveInto(next) ? next : tileGridPosition;
	}
}
