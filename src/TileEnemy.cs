using UnityEngine;

/// <summary>
/// Every enemy: walks a cell a step through free cells keeping a wall on its left (left, ahead,
/// right, back), kills the miner it touches, and stands still while frozen.
/// </summary>
public class TileEnemy : TileDynamic
{
	// Index into Headings: 0 up, 1 right, 2 down, 3 left.
	public int startDirection = 3;

	private static readonly IntVector2[] Headings = { IntVector2.up, IntVector2.right, IntVector2.down, IntVector2.left };
	private int _heading;
	private bool _frozen;

	public override void InitializeGridPosition(IntVector2 pos)
	{
		base.InitializeGridPosition(pos);
		_heading = startDirection;
	}

	public void Freeze()
	{
		_frozen = true;
	}

	public void Unfreeze()
	{
		_frozen = false;
	}

	protected override bool Step()
	{
		TilePlayer player = controller.GetPlayer();
		if (player != null && !player.killed) {
			IntVector2 d = player.tileGridPosition - tileGridPosition;
			if (Mathf.Abs(d.x) + Mathf.Abs(d.y) <= 1) {
				controller.Kill(player, this);
				return false;
			}
		}
		if (_frozen) {
			return false;
		}
		for (int turn = 3; turn < 7; turn++) {
			int heading = (_heading + turn) % 4;
			IntVector2 dest = controller.GetDestinationForDirection(this, Headings[heading]);
			if (dest != tileGridPosition) {
				_heading = heading;
				controller.MoveTile(this, dest);
				return true;
			}
		}
		return false;
	}
}
