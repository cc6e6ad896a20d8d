/// <summary>
/// On its first trigger, while time runs and the player holds no tokens, checks the four
/// neighbouring tiles in the order right, left, down, up, and stops at the first dirt tile. A token
/// is hidden there unless that tile already carries one. Step advances on every call, so only the
/// call at step 0 does this.
/// </summary>
public sealed class TutorialTreasure : TutorialOverlay
{
	public TutorialTreasure()
	{
	}

	public override void Trigger()
	{
		if (!GameController.GetInstance().StopTime && step == 0 && GameController.GetInstance().GetTokens() == 0)
		{
			TilePlayer player = GameController.GetInstance().GetPlayer();
			bool flag = TryHideTokenAtPosition(player.tileGridPosition + IntVector2.right);
			if (!flag)
			{
				flag = TryHideTokenAtPosition(player.tileGridPosition + IntVector2.left);
			}
			if (!flag)
			{
				flag = TryHideTokenAtPosition(player.tileGridPosition + IntVector2.down);
			}
			if (!flag)
			{
				flag = TryHideTokenAtPosition(player.tileGridPosition + IntVector2.up);
			}
		}
		step++;
	}

	private bool TryHideTokenAtPosition(IntVector2 position)
	{
		TileSet tile = GameController.GetInstance().GetTile(position);
		if (tile.staticTile is TileDirt)
		{
			bool flag = false;
			for (int i = 0; i < tile.dynamicTiles.Count; i++)
			{
				TileDynamic tileDynamic = tile.dynamicTiles[i];
				if (tileDynamic is TileToken)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				GameController.GetInstance().HideToken(position, true);
			}
			return true;
		}
		return false;
	}
}
