/*
 * Walks the player through the dynamite power-up with a step counter advanced by Trigger. Step 0
 * loads the intro, and dismissing it calls Trigger again for step 1. Step 1 pauses time, ensures a
 * dynamite charge, limits the HUD and player input to dynamite, shows the hand and listens for
 * power-up events. The wait ends at step 3, either through the PowerupGreen key in Update or
 * through PowerupTriggered. A later Trigger at step 3 loads the outro.
 */
using UnityEngine;

public sealed class TutorialDynamite : TutorialOverlay
{
	public UISprite HandDown;
    public UILabel Instructions;
    public UISprite info;
	
	private bool _waitingForPowerup;
	
	protected override void Start()
	{
		base.Start();
		// The two Setup overrides call this same method with a new side.
		SetupSides(Controller.GetInstance().GetGameController().DPadOnLeft);
		HandDown.gameObject.SetActive(false);
        if (ScreenHUD.isTeach)
            HandDown.gameObject.SetActive(true);
		_waitingForPowerup = false;
	}
	
	public override void ResetStep()
	{
		base.ResetStep();
		HideHand(HandDown.gameObject);
		_waitingForPowerup = false;
	}
	
	public override void Trigger()
	{
		// While StopTime is set, this step's work is skipped, yet step still advances at the end.
		if (GameController.GetInstance().StopTime)
		{
		  //do nothing	
		}
		else if (step == 0)
		{
			InputCtrl.TutorialIsActive();
			UIController.GetInstance().LoadTutorial("Tutorial Dynamite Intro", OnDismissTutorial);
		}
		else if (step == 1)
		{
			InputCtrl.TutorialIsActive();
			Controller.GetInstance().PauseTime();
			
			Inventory _inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
			// Ensures one dynamite can be used: unlocks it if locked, then tops the inventory up to
			// at least one (unlocking may leave none).
			if (!GameController.GetInstance().GetPowerUpManager().IsAvailable(TileId.Dynamite))
			{
				GameController.GetInstance().GetPowerUpManager().MakeAvailable(TileId.Dynamite);
			}
			if (_inventory.GetItemCount(TileId.Dynamite) < 1)
			{
				_inventory.AddItem(TileId.Dynamite, 1);
			}
			GameController.GetInstance().RefreshPowerUps();
			// Only the fourth HUD power-up flag stays on, and the input mask below leaves only
			// dynamite usable; PowerupTriggered restores both.
			GameController.GetInstance().EnablePowerUpsInHUD(false, false, false, true);
			
			ShowHand(HandDown.gameObject);
            Debug.Log(HandDown.gameObject + "::td");
			// Removed first and again when the overlay goes, so the static event holds it once at
			// most.
			PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
			PowerUpManager.PowerupTriggerEvent += PowerupTriggered;
			
			GameController.GetInstance().GetPlayer().IgnoreInputsExcept(TilePlayer.InputMask.DYNAMITE);
			_waitingForPowerup = true;
		}
		else if (step == 3)
		{
			InputCtrl.TutorialIsActive();
			UIController.GetInstance().LoadTutorial("Tutorial Dynamite Outro", OnDismissTutorial);
		}
		// Runs after every branch. Step 2 has no branch, so a call during the wait only moves the
		// counter on to 3.
		step++;
	}
	
	public void PowerupTriggered(TileId powerupType)
	{
		// Events outside the step-1 wait, or for other power-ups, are ignored; clearing the flag
		// keeps a second dynamite event from running this again.
		if (_waitingForPowerup)
		{
			if (powerupType == TileId.Dynamite)
			{
				HideHand(HandDown.gameObject);
				GameController.GetInstance().EnablePowerUpsInHUD(true, true, true, true);
				GameController.GetInstance().GetPlayer().IgnoreInputs(TilePlayer.InputMask.NONE);
				
				_waitingForPowerup = false;
				// A use from the HUD's button moves on past the wait as the key does in Update.
				step = 3;
				
				// Undoes the PauseTime from step 1.
				Controller.GetInstance().ResumeTime();
			}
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
	
	private void SetupSides(bool dpadOnLeft)
	{
		// An x-scale of -1 mirrors the overlay when the d-pad is on the left; in teach mode, info
		// is turned 180 degrees about Y instead of Instructions being scaled.
		Vector3 _scale = Vector3.one;
		if (dpadOnLeft)
			_scale.x = -1f;
		
		gameObject.transform.localScale = _scale;
        Debug.Log(Instructions);
        if (dpadOnLeft && ScreenHUD.isTeach)
        {
            Debug.Log("info+++++++++++++++++++" + info);
            info.gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        else if (Instructions != null)
            Instructions.gameObject.transform.localScale = _scale;
	}
    public void Update()
    {
        if(InputCtrl.GetButtonDown("PowerupGreen"))
            if (step == 2)
            {
                InputCtrl.Consume("PowerupGreen");
                GameController.GetInstance().GetPlayer().TriggerPowerup(TileId.Dynamite);
                step = 3;
                InputCtrl.TutorialIsInactive();
                
            }
    }

	private void OnDestroy()
	{
		PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
	}
}
