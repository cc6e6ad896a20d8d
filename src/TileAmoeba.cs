using UnityEngine;

public class TileAmoeba : TileDynamic
{
	public void RefineTile(TileDirection dir) { throw new System.NotImplementedException(); }
}
