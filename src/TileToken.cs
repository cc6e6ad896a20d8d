using UnityEngine;

/// <summary>
/// A treasure chest, mostly hidden in dirt; the miner picks it up for the level's token count.
/// </summary>
public class TileToken : TileDynamic
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return mover is TilePlayer;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		if (tile is TilePlayer && !killed) {
			controller.IncrementToken(1);
			BubbleManager.GetInstance().CreateTokenBubble(transform.position);
			controller.Kill(this, tile);
		}
	}
}
