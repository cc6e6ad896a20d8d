/*
 * Runs a two-stage spyglass lesson through repeated Trigger calls, with step counting the stages.
 * Step 0 opens the intro panel, and dismissing it calls Trigger again. Step 1 pauses time, makes
 * sure one FreeFloat power-up is owned, shows the hand, limits the player to spyglass input and
 * listens on the static power-up event. A FreeFloat event then lifts those limits and resumes
 * time, while Update can fire the power-up from the PowerupYellow button at step 2.
 */
using UnityEngine;
public sealed class TutorialSpyglass : TutorialOverlay
{
	public UISprite HandDown;

	public UILabel Instructions;

	public UISprite info;

	/// <summary>
	/// True only from step 1 until the first FreeFloat event, so events outside that window, or of
	/// other power-ups, are ignored.
	/// </summary>
	private bool _waitingForPowerup;

	public TutorialSpyglass()
	{
	}

	protected override void Start()
	{
		base.Start();
		SetupSides(Controller.GetInstance().GetGameController().DPadOnLeft);
		HandDown.gameObject.SetActive(value: false);
		if (ScreenHUD.isTeach)
		{
			HandDown.gameObject.SetActive(value: true);
		}
		_waitingForPowerup = false;
	}

	public override void ResetStep()
	{
		base.ResetStep();
		HandDown.gameObject.SetActive(value: false);
		_waitingForPowerup = false;
	}

	public override void Trigger()
	{
		// While time is stopped no step's work runs, yet step still advances below.
		if (!GameController.GetInstance().StopTime)
		{
			if (step == 0)
			{
				InputCtrl.TutorialIsActive();
				UIController.GetInstance().LoadTutorial("Tutorial Spyglass Intro", OnDismissTutorial);
			}
			else if (step == 1)
			{
				InputCtrl.TutorialIsActive();
				Controller.GetInstance().PauseTime();
				Inventory component = GameObject.Find("/Inventory").GetComponent<Inventory>();
				// Grants one use: unlocks the power-up if locked, then tops the inventory up to
				// one when it is empty (unlocking may leave none).
				if (!GameController.GetInstance().GetPowerUpManager().IsAvailable(TileId.FreeFloat))
				{
					GameController.GetInstance().GetPowerUpManager().MakeAvailable(TileId.FreeFloat);
				}
				if (component.GetItemCount(TileId.FreeFloat) < 1)
				{
					component.AddItem(TileId.FreeFloat, 1);
				}
				GameController.GetInstance().RefreshPowerUps();
				GameController.GetInstance().EnablePowerUpsInHUD(true, false, false, false);
				// Removed first and again when the overlay goes, so the static event holds it once
				// at most.
				PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
				PowerUpManager.PowerupTriggerEvent += PowerupTriggered;
				HandDown.gameObject.SetActive(value: true);
				// Every input but the spyglass is ignored until PowerupTriggered sets the mask
				// back to NONE.
				GameController.GetInstance().GetPlayer().IgnoreInputsExcept(TilePlayer.InputMask.SPYGLASS);
				_waitingForPowerup = true;
			}
		}
		step++;
	}

	public void PowerupTriggered(TileId powerupType)
	{
		if (_waitingForPowerup && powerupType == TileId.FreeFloat)
		{
			HandDown.gameObject.SetActive(value: false);
			GameController.GetInstance().GetPlayer().IgnoreInputs(TilePlayer.InputMask.NONE);
			GameController.GetInstance().EnablePowerUpsInHUD(true, true, true, true);
			_waitingForPowerup = false;
			// Step 1 stopped time; as in the other lessons the use starts it again.
			Controller.GetInstance().ResumeTime();
		}
	}

	private void OnDismissTutorial()
	{
		Trigger();
	}

	public override void SetupForVirtualDPadControls(bool dpadOnLeft)
	{
		SetupSides(dpadOnLeft);
	}

	public override void SetupForSlideControls(bool dpadOnLeft)
	{
		SetupSides(dpadOnLeft);
	}

	/// <summary>
	/// A dpad on the left mirrors the whole overlay with an x scale of -1. In teach mode the info
	/// sprite is turned 180 degrees instead; otherwise Instructions gets the same -1, and since a
	/// child's scale multiplies its parent's, its text reads unmirrored.
	/// </summary>
	private void SetupSides(bool dpadOnLeft)
	{
		Vector3 one = Vector3.one;
		if (dpadOnLeft)
		{
			one.x = -1f;
		}
		base.gameObject.transform.localScale = one;
		if (dpadOnLeft && ScreenHUD.isTeach)
		{
			Debug.Log("info+++++++++++++++++++" + info);
			info.gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		}
		else if (Instructions != null)
		{
			Instructions.gameObject.transform.localScale = one;
		}
	}

	public void Update()
	{
		// Step 2 is reached only after step 1 ran; the press is consumed, the power-up fired
		// directly and step set to 3 so this fires once.
		if (InputCtrl.GetButtonDown("PowerupYellow") && step == 2)
		{
			InputCtrl.Consume("PowerupYellow");
			GameController.GetInstance().GetPlayer().TriggerPowerup(TileId.FreeFloat);
			step = 3;
			InputCtrl.TutorialIsInactive();
		}
	}

	private void OnDestroy()
	{
		PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
	}
}
