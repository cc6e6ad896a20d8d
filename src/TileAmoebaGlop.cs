using UnityEngine;

/// <summary>
/// An empty cell the amoeba has closed in on all sides; nothing gets in.
/// </summary>
public class TileAmoebaGlop : TileBasic
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return false;
	}
}
