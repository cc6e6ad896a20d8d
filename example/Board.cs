using System.Text;

/// <summary>
/// The board of the loaded level, one character a cell, top row first.
/// Legend: @ miner (x dead), # wall, % breakable wall, . dirt (chests stay hidden in it),
/// space empty, O boulder, 0 unpushable boulder, b y g r diamonds (blue, yellow, green, red),
/// E open exit, e closed exit, / \ slants, T t teleports (blue, red), & enemy, $ chest,
/// ! power-up, i dynamite stick, ~ amoeba, = magic wall, ? tutorial trigger.
/// </summary>
public static class Board
{
	public static string Draw(GameController game)
	{
		StringBuilder text = new StringBuilder();
		for (int y = game.gridSizeY - 1; y >= 0; y--) {
			for (int x = 0; x < game.gridSizeX; x++) {
				text.Append(Cell(game.GetTile(new IntVector2(x, y))));
			}
			text.Append('\n');
		}
		return text.ToString();
	}

	static char Cell(TileSet cell)
	{
		char shown = cell.staticTile == null ? ' ' : Static(cell.staticTile);
		if (shown == '.') {
			return shown;
		}
		foreach (TileDynamic tile in cell.dynamicTiles) {
			if (tile is TilePlayer) {
				return tile.killed ? 'x' : '@';
			}
			if (!tile.killed) {
				shown = Dynamic(tile.tileType, shown);
			}
		}
		return shown;
	}

	static char Static(TileBasic tile)
	{
		switch (tile.tileType) {
		case TileId.Dirt: return '.';
		case TileId.Wall: return '#';
		case TileId.Wall_Destruct: return '%';
		case TileId.End: return 'E';
		case TileId.EndClosed: return 'e';
		case TileId.AmoebaGlop: return '~';
		case TileId.Slant:
			return tile.direction == TileDirection._0rd0 || tile.direction == TileDirection._u00l ? '/' : '\\';
		}
		return ' ';
	}

	static char Dynamic(TileId id, char under)
	{
		switch (id) {
		case TileId.Boulder: return 'O';
		case TileId.BoulderUnpushable: return '0';
		case TileId.Diamond_Blue: return 'b';
		case TileId.Diamond_Yellow: return 'y';
		case TileId.Diamond_Green: return 'g';
		case TileId.Diamond_Red: return 'r';
		case TileId.Teleport_Blue: return 'T';
		case TileId.Teleport_Red: return 't';
		case TileId.Token: return '$';
		case TileId.StopTime: case TileId.Score2x: case TileId.Dynamite: case TileId.FreeFloat: return '!';
		case TileId.DynamiteStick: return 'i';
		case TileId.Amoeba: case TileId.AmoebaBody: return '~';
		case TileId.MagicWall: return '=';
		case TileId.TutorialTrigger: return '?';
		}
		return id >= TileId.FireFly && id <= TileId.GhostSpawn ? '&' : under;
	}
}
