using System.Text;

/// <summary>
/// The board of the loaded level, one character a cell, top row first.
/// </summary>
public static class Board
{
	public static string Draw(GameController game)
	{
		throw new System.NotImplementedException();
	}
}
