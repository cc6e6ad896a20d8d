using UnityEngine;

/// <summary>
/// An unseen marker: the first time the miner stands on it, the HUD's tutorial overlay moves on a
/// step.
/// </summary>
public class TileTutorialTrigger : TileDynamic
{
	public override bool CanOtherMoveIntoSelf(TileDynamic mover)
	{
		return true;
	}

	// Checked after the miner's move, so the overlay finds him on this cell (a chest goes beside it).
	protected override bool Step()
	{
		TilePlayer player = controller.GetPlayer();
		if (player != null && player.tileGridPosition == tileGridPosition) {
			controller.Kill(this, player);
			TutorialOverlay overlay = FindObjectOfType<TutorialOverlay>();
			if (overlay != null) {
				overlay.Trigger();
			}
		}
		return false;
	}
}
