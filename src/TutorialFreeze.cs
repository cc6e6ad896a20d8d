/*
 * Walks the player through the StopTime power-up twice, using the step counter in Trigger. Step 0
 * loads the intro, and dismissing it calls Trigger for step 1. Step 1 pauses time, ensures a
 * StopTime charge, limits the HUD and input to that power-up, shows the hand and watches power-up
 * events. The wait at step 2 ends through the PowerupBlue key in Update or through
 * PowerupTriggered, and either one moves to step 3. Trigger at step 3 loads the outro, and its
 * dismissal runs step 4: a second identical wait at step 5 that ends at step 6.
 */
using UnityEngine;

public sealed class TutorialFreeze : TutorialOverlay
{
	public UISprite HandDown;
    public UILabel Instructions;
    public UISprite info;
	
	private bool _waitingForPowerup;
	private const float _resultDelayTime = 2;
    Inventory InventoryConnect;
	protected override void Start()
	{
		base.Start();
		SetupSides(Controller.GetInstance().GetGameController().DPadOnLeft);
		HandDown.gameObject.SetActive(false);
        if (ScreenHUD.isTeach)
            HandDown.gameObject.SetActive(true);
		_waitingForPowerup = false;

        // Found by its root path once here; steps 1 and 4 of Trigger use it, so Start must have
        // run before them.
        InventoryConnect = GameObject.Find("/Inventory").GetComponent<Inventory>();
	}
	
	public override void ResetStep()
	{
		base.ResetStep();
		HandDown.gameObject.SetActive(false);
		_waitingForPowerup = false;
	}
	
	public override void Trigger()
	{
		// While StopTime is set, nothing is shown, though step still advances at the end.
		if (GameController.GetInstance().StopTime)
		{
		  //do nothing	
		}
		else
		{
            Debug.Log("STEP " + step);
		    if (step == 0)
            {
                InputCtrl.TutorialIsActive();
            UIController.GetInstance().LoadTutorial("Tutorial Freeze Intro", OnDismissTutorial);
            }
		    else if (step == 1)
            {
                InputCtrl.TutorialIsActive();
            Controller.GetInstance().PauseTime();
            
            // Guarantees one StopTime charge: unlocks the power-up, then adds one item if none.
            if (!GameController.GetInstance().GetPowerUpManager().IsAvailable(TileId.StopTime))
            {
                GameController.GetInstance().GetPowerUpManager().MakeAvailable(TileId.StopTime);
            }
                if (InventoryConnect.GetItemCount(TileId.StopTime) < 1)
            {
                InventoryConnect.AddItem(TileId.StopTime, 1);
            }
            GameController.GetInstance().RefreshPowerUps();
            // Only the second of the four HUD power-up flags stays on, matching the FREEZE input
            // mask set below.
            GameController.GetInstance().EnablePowerUpsInHUD(false, true, false, false);
            
            PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
            PowerUpManager.PowerupTriggerEvent += PowerupTriggered;
            HandDown.gameObject.SetActive(true);
            GameController.GetInstance().GetPlayer().IgnoreInputsExcept(TilePlayer.InputMask.FREEZE);
            _waitingForPowerup = true;
            }
		 	else if (step == 3)
            {
                InputCtrl.TutorialIsActive();
            UIController.GetInstance().LoadTutorial("Tutorial Freeze Outro", OnDismissTutorial);
            }
			else if (step == 4)
			{
				InputCtrl.TutorialIsActive();
			Controller.GetInstance().PauseTime();
			// Repeats the step-1 setup so that, after the outro, the player uses StopTime a second
			// time.
			if (!GameController.GetInstance().GetPowerUpManager().IsAvailable(TileId.StopTime))
			{
				GameController.GetInstance().GetPowerUpManager().MakeAvailable(TileId.StopTime);
			}
			if (InventoryConnect.GetItemCount(TileId.StopTime) < 1)
			{
				InventoryConnect.AddItem(TileId.StopTime, 1);
            }
			GameController.GetInstance().RefreshPowerUps();
			GameController.GetInstance().EnablePowerUpsInHUD(false, true, false, false);
			
			PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
			PowerUpManager.PowerupTriggerEvent += PowerupTriggered;
			HandDown.gameObject.SetActive(true);
			GameController.GetInstance().GetPlayer().IgnoreInputsExcept(TilePlayer.InputMask.FREEZE);
			_waitingForPowerup = true;
			}
		}
		// Runs after every branch. Steps 2 and 5 have no branch, so a Trigger call during a wait
		// only moves the counter on.
		step++;
	}
	
	public void PowerupTriggered(TileId powerupType)
	{
		if (_waitingForPowerup)
		{
			if (powerupType == TileId.StopTime)
			{
                // Moves a wait step on by one, 2 to 3 or 5 to 6. Any other step is left as it is,
                // including one that Update has already bumped.
                if (step == 2 || step == 5)
                    step++;
				HandDown.gameObject.SetActive(false);
				GameController.GetInstance().GetPlayer().IgnoreInputs(TilePlayer.InputMask.NONE);
				GameController.GetInstance().EnablePowerUpsInHUD(true, true, true, true);
				
				// Undoes the PauseTime of step 1 or step 4.
				Controller.GetInstance().ResumeTime();
				
				_waitingForPowerup = false;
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
		Vector3 _scale = Vector3.one;
		// Mirrors the overlay on x when the d-pad is on the left; in teach mode, info is turned
		// 180 degrees about Y instead of Instructions being scaled.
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
        if (InputCtrl.GetButtonDown("PowerupBlue"))
            if (step == 2 || step == 5)
            {
                InputCtrl.Consume("PowerupBlue");
                // Bumped before TriggerPowerup, so the step check in PowerupTriggered doesn't
                // advance a second time for this same use.
                step++;
                GameController.GetInstance().GetPlayer().TriggerPowerup(TileId.StopTime);
                InputCtrl.TutorialIsInactive();
                
            }
    }

	private void OnDestroy()
	{
		PowerUpManager.PowerupTriggerEvent -= PowerupTriggered;
	}
}
