using UnityEngine;

public class TileDynamic : TileBasic
{
	public IntVector2 tileGridPositionNext;
	public Vector2 tileWorldPosition;
	public bool isFreeFloat;
	public bool canExplode;

	public void ResolveTilePosition() { throw new System.NotImplementedException(); }
	public void SetTileGridPosition(IntVector2 pos, bool teleport) { throw new System.NotImplementedException(); }
	public void AnimateTile() { throw new System.NotImplementedException(); }
}
