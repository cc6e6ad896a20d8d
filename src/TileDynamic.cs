using UnityEngine;

/// <summary>
/// A tile that moves over the static ones, a cell at a time through GameController.MoveTile, and
/// slides its object toward its cell. It acts at most once every stepTime seconds.
/// </summary>
public class TileDynamic : TileBasic
{
	public IntVector2 tileGridPositionNext;
	public Vector2 tileWorldPosition;
	public bool isFreeFloat;
	public bool canExplode;
	public float stepTime = 0.1f;

	private float _nextStep;

	public override void InitializeGridPosition(IntVector2 pos)
	{
		base.InitializeGridPosition(pos);
		tileGridPositionNext = pos;
		tileWorldPosition = (Vector2)pos;
		_nextStep = 0f;
	}

	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return false;
	}

	/// <summary>
	/// Whether this tile may enter the cell: its static tile and every dynamic tile in it let it
	/// in. Off the board nothing does.
	/// </summary>
	public bool CanMoveInto(IntVector2 pos)
	{
		TileSet cell = controller.GetTile(pos);
		if (cell.staticTile == null || !cell.staticTile.CanOtherMoveIntoSelf(this)) {
			return false;
		}
		if (cell.dynamicTiles != null) {
			for (int i = 0; i < cell.dynamicTiles.Count; i++) {
				TileDynamic other = cell.dynamicTiles[i];
				// Killed tiles are about to go, all but the miner, who stays to be revived.
				bool gone = other.killed && !(other is TilePlayer);
				if (other != this && !gone && !other.CanOtherMoveIntoSelf(this)) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Runs every frame of play: a live tile whose last step is over may act again, while time runs.
	/// </summary>
	public void ResolveTilePosition()
	{
		if (killed || Time.timeScale == 0f || Time.time < _nextStep) {
			return;
		}
		if (Step()) {
			_nextStep = Time.time + stepTime - 0.001f;
		}
	}

	/// <summary>
	/// One action of the tile; true when it moved, so that it waits a step.
	/// </summary>
	protected virtual bool Step()
	{
		return false;
	}

	/// <summary>
	/// tileGridPositionNext becomes the next cell along the move, or the cell itself after a jump,
	/// which also puts the object there at once.
	/// </summary>
	public void SetTileGridPosition(IntVector2 pos, bool teleport)
	{
		tileGridPositionNext = teleport ? pos : pos + (pos - tileGridPosition);
		tileGridPosition = pos;
		if (teleport) {
			tileWorldPosition = (Vector2)pos;
			AnimateTile();
		}
	}

	public void AnimateTile()
	{
		tileWorldPosition = Vector2.MoveTowards(tileWorldPosition, (Vector2)tileGridPosition, Time.deltaTime / stepTime);
		transform.position = new Vector3(tileWorldPosition.x, tileWorldPosition.y, transform.position.z);
	}

	protected virtual void OnDestroy()
	{
		if (controller != null) {
			controller.UnregisterDynamicTile(this);
		}
	}
}
