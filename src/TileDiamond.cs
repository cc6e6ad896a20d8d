/*
 * When the miner enters, counts one diamond, adds its colour's points, shows a bubble, reports a
 * Diamond task event and kills the tile; no other mover gets in.
 */
using UnityEngine;

/// <summary>
/// A diamond: the miner collects it for the count, points by colour (WorldsInfo) and task
/// progress.
/// </summary>
public class TileDiamond : TileFalling
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return mover is TilePlayer;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		// The killed check stops a second collection of the same diamond before it is removed.
		if (!(tile is TilePlayer) || killed) {
			return;
		}
		WorldsInfo info = controller.WorldInfo;
		// Any other type scores as blue.
		int points = info.blueDiamondPoints;
		if (tileType == TileId.Diamond_Yellow) {
			points = info.yellowDiamondPoints;
		} else if (tileType == TileId.Diamond_Green) {
			points = info.greenDiamondPoints;
		} else if (tileType == TileId.Diamond_Red) {
			points = info.redDiamondPoints;
		}
		controller.IncrementDiamonds(1);
		controller.IncrementScore(points);
		BubbleManager.GetInstance().CreateScoreBubble(points, transform.position, 0, 0, (int)controller.ScoreMultiplier);
		TaskEventArgs e = new TaskEventArgs();
		e.id = "Diamond";
		e.amount = 1;
		MonoSingletion<MesManager>.Instance.Check(e);
		controller.Kill(this, tile);
	}
}
