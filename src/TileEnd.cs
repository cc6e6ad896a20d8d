using UnityEngine;

public class TileEnd : TileBasic
{
	public int DiamondsToComplete;
}
