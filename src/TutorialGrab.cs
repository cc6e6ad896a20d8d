/*
 * Teaches digging to the right and then grabbing to the left, using a step counter in Trigger.
 * Steps 0, 2 and 4 load the dig intro, the grab intro and the outro, and dismissing either intro
 * calls Trigger again for step 1 or 3. Those two steps record the player's tile and set a
 * 30-second deadline. They show the hands, the instructions and a right or left arrow on the d-pad
 * or slide overlay, then raise a wait flag. Update clears the hint when the player grabs toward
 * that side, moves past the recorded tile that way, or the deadline passes.
 */
using UnityEngine;

public sealed class TutorialGrab : TutorialOverlay
{
	public UISprite HandDown;
	public UISprite HandUp;
    public UILabel Instructions;
	public TutorialSlideOverlay Slide;	
	public TutorialDpadOverlay Dpad;	
	
	private bool _WaitingForDig;
	private bool _waitingForGrab;
	private bool _waitingForResult;
	
	private float _delayFinish;
	/// <summary>
	/// Seconds measured against Time.time, so the deadline follows scaled game time.
	/// </summary>
	private const float _delayTime = 30;
	
	private IntVector2 _triggerSpot;
	/// <summary>
	/// Latches and is reset at each wait start. With the recorded x at 5, reaching x = 6 sets it
	/// and ends the wait without any grab.
	/// </summary>
	private bool _movedAway;
	
	protected override void Start()
	{
		base.Start();
		SetupSides(Controller.GetInstance().GetGameController().DPadOnLeft);
		ResetHelper();
	}
	
	public override void ResetStep()
	{
		base.ResetStep();
		ResetHelper();
	}
	
	private void ResetHelper()
	{
		HandDown.gameObject.SetActive(false);
		HandUp.gameObject.SetActive(false);
        Instructions.gameObject.SetActive(false);
		// A zero vector lights no arrow in either overlay.
		Dpad.SetDirection(Vector2.zero);
		Slide.SetDirection(Vector2.zero);
        Dpad.Hide();
        Slide.Hide();
		_WaitingForDig = false;	
		_waitingForGrab = false;
		_movedAway = false;
	}
	
	public override void Trigger()
	{
    Debug.Log("==============is=here?===================");
		if (GameController.GetInstance().StopTime)
		{
		  //do nothing	
		}
		else if (step == 0)
		{
			UIController.GetInstance().LoadTutorial("Tutorial Dig Intro", OnDismissTutorial);
		}
		else if (step == 1)
		{
			_WaitingForDig = true;
            _movedAway = false;
			
			_triggerSpot = GameController.GetInstance().GetPlayer().tileGridPosition;
			_delayFinish = Time.time + _delayTime;
			
			HandDown.gameObject.SetActive(true);
			HandUp.gameObject.SetActive(true);
    			
			Instructions.gameObject.SetActive(true);
			
      Slide.SetDirection(Vector2.right);
      Dpad.SetDirection(Vector2.right);

      // Any control configuration other than DPAD uses the slide overlay.
      if (GameController.GetInstance().Controls == GameController.ControlsConfiguration.DPAD)
      {
        Dpad.Show();
        Slide.Hide();        
      }
      else
      {
        Dpad.Hide();
        Slide.Show();        
      }
		}
		else if (step == 2)
		{
			UIController.GetInstance().LoadTutorial("Tutorial Grab Intro", OnDismissTutorial);
		}
		else if (step == 3)
		{
			HandDown.gameObject.SetActive(true);
			HandUp.gameObject.SetActive(true);
			Instructions.gameObject.SetActive(true);
			
			_waitingForGrab = true;
            _movedAway = false;
			
      Slide.SetDirection(-Vector2.right);
      Dpad.SetDirection(-Vector2.right);

      if (GameController.GetInstance().Controls == GameController.ControlsConfiguration.DPAD)
      {
        Dpad.Show();
        Slide.Hide();        
      }
      else
      {
        Dpad.Hide();
        Slide.Show();        
      }
			
			_triggerSpot = GameController.GetInstance().GetPlayer().tileGridPosition;
			_delayFinish = Time.time + _delayTime;
		}
		else if (step == 4)
		{
			UIController.GetInstance().LoadTutorial("Tutorial Grab Outro", OnDismissTutorial);
		}
		// Every call advances step, including one made while StopTime skips the work.
		step++;
	}
	
	void Update()
	{
		if (_WaitingForDig)
		{
			TilePlayer _player = GameController.GetInstance().GetPlayer();
			if (_player.tileGridPosition.x > _triggerSpot.x)
				_movedAway = true;
			// A grab whose axis points right, or having moved right of the recorded tile, ends the
			// dig wait.
			if ((_player.IsGrabbing() && _player.GrabAxis.x > 0) || _movedAway)
			{
				HandDown.gameObject.SetActive(false);
				HandUp.gameObject.SetActive(false);
				Instructions.gameObject.SetActive(false);
                Dpad.Hide();
                Slide.Hide();
				_WaitingForDig = false;
			}
			else if (Time.time > _delayFinish)
			{
				HandDown.gameObject.SetActive(false);
				HandUp.gameObject.SetActive(false);
				Instructions.gameObject.SetActive(false);
                Dpad.Hide();
                Slide.Hide();
				_WaitingForDig = false;
			}
		}
		else if (_waitingForGrab)
		{
			TilePlayer _player = GameController.GetInstance().GetPlayer();
			// Mirror of the dig check: being left of the recorded tile, or grabbing with a
			// negative axis, ends the wait.
			if (_player.tileGridPosition.x < _triggerSpot.x)
				_movedAway = true;
			if ((_player.IsGrabbing() && _player.GrabAxis.x < 0) || _movedAway)
			{
				HandDown.gameObject.SetActive(false);
				HandUp.gameObject.SetActive(false);
				Instructions.gameObject.SetActive(false);
                Dpad.Hide();
                Slide.Hide();
				_waitingForGrab = false;
			}
			else if (Time.time > _delayFinish)
			{
				HandDown.gameObject.SetActive(false);
				HandUp.gameObject.SetActive(false);
				Instructions.gameObject.SetActive(false);
                Dpad.Hide();
                Slide.Hide();
				_waitingForGrab = false;
			}
		}
	}
	
	public override void SetupForVirtualDPadControls(bool dpadOnLeft)
	{
		// The arrows show only while a hint waits.
		if (_WaitingForDig || _waitingForGrab) Dpad.Show();
		Slide.Hide();
		SetupSides(dpadOnLeft);
	}
	
	public override void SetupForSlideControls(bool dpadOnLeft)
	{
                Dpad.Hide();
                if (_WaitingForDig || _waitingForGrab) Slide.Show();
		SetupSides(dpadOnLeft);
	}
	
	private void SetupSides(bool dpadOnLeft)
	{
		// dig hand
		UIController.FlipWidget(HandDown.gameObject.GetComponent<UIWidget>(), !dpadOnLeft);
		// grab hand
		UIController.FlipWidget(HandUp.gameObject.GetComponent<UIWidget>(), !dpadOnLeft);
		
		// The arrow overlays get the opposite flip flag from the hands and the instructions.
		UIController.FlipWidget(Dpad.gameObject.GetComponent<UIWidget>(), dpadOnLeft);
		UIController.FlipWidget(Slide.gameObject.GetComponent<UIWidget>(), dpadOnLeft);
		// instructions
		UIController.FlipWidget(Instructions.gameObject.GetComponent<UIWidget>(), !dpadOnLeft);
	}
	
	private void OnDismissTutorial()
	{
		Trigger();
	}
}
