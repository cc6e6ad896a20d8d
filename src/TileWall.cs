using UnityEngine;

/// <summary>
/// Wall tile, can be used in deriving classes to create indestructible walls, destructible walls, magic walls, etc
/// </summary>
public class TileWall : TileBasic
{
	public TileWall() : base() {}
	
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		// Walls block every mover.
		return false;
	}
}

/// <summary>
/// A wall tile that can be destroyed primarily by Dynamite
/// </summary>
public sealed class TileWallDestructible : TileWall
{
	public GameObject DirtBurst;

	public TileWallDestructible() : base() {}
	
	protected override float OnKilled()
	{
		// Refreshes the neighbours so their shapes adjust to the removed wall.
		Instantiate( DirtBurst, transform.position, Quaternion.Euler(0f, 180f, -20f) );
		controller.RefineSurroundingTiles(tileGridPosition);
		// Zero is returned as OnKilled's float result.
		return 0f;
	}
}
