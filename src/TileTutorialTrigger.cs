using UnityEngine;

/// <summary>
/// An unseen marker: the first time the miner steps on it, the HUD's tutorial overlay moves on a
/// step.
/// </summary>
public class TileTutorialTrigger : TileDynamic
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return true;
	}

	public override void OnDynamicTileEnter(TileDynamic tile)
	{
		if (tile is TilePlayer && !killed) {
			controller.Kill(this, tile);
			TutorialOverlay overlay = FindObjectOfType<TutorialOverlay>();
			if (overlay != null) {
				overlay.Trigger();
			}
		}
	}
}
