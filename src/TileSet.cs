using System.Collections.Generic;

/// <summary>
/// What one grid cell holds: its static tile and the dynamic tiles in it.
/// </summary>
public class TileSet
{
	public TileBasic staticTile;
	public List<TileDynamic> dynamicTiles;
}
