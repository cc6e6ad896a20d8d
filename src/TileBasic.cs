using UnityEngine;

public class TileBasic : MonoBehaviour
{
	public GameController controller;
	public TileId tileType;
	public TileDirection direction;
	public IntVector2 tileGridPosition;
	public bool refine;
	public bool killed;

	public float KillTile() { throw new System.NotImplementedException(); }
	public void OnBuried() { throw new System.NotImplementedException(); }
	public void TriggerAppearVFX() { throw new System.NotImplementedException(); }
	public void InitializeGridPosition(IntVector2 pos) { throw new System.NotImplementedException(); }
	public virtual bool CanOtherMoveIntoSelf(TileDynamic mover) { throw new System.NotImplementedException(); }
	protected virtual float OnKilled() { throw new System.NotImplementedException(); }
	public void OnDynamicTileEnter(TileDynamic tile) { throw new System.NotImplementedException(); }
	public void OnDynamicTileExit(TileDynamic tile) { throw new System.NotImplementedException(); }
	public IntVector2 ExitTo(TileDynamic mover, IntVector2 direction) { throw new System.NotImplementedException(); }
}
