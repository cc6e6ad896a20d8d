using UnityEngine;

public class TileAmoebaBody : TileDynamic
{
	public void RefineTile(TileDirection dir) { throw new System.NotImplementedException(); }
}
