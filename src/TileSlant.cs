using UnityEngine;

public class TileSlant : TileBasic
{
	public IntVector2 GetIntermediateTile(IntVector2 delta) { throw new System.NotImplementedException(); }
}
