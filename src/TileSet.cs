using System.Collections.Generic;

/// <summary>
/// What one grid cell holds: its static tile and the dynamic tiles in it (a list from the start:
/// the controller adds to it and counts it without checking for null).
/// </summary>
public class TileSet
{
	public TileBasic staticTile;
	public List<TileDynamic> dynamicTiles = new List<TileDynamic>();
}
