using UnityEngine;

public class TileEnemy : TileDynamic
{
	public void Freeze() { throw new System.NotImplementedException(); }
	public void Unfreeze() { throw new System.NotImplementedException(); }
}
