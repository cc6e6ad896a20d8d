/*
 * Lets the player choose between DPad and slide controls, which side the DPad sits on and whether
 * the on-screen controls are visible. Each choice is written straight to the game controller and
 * the preview is redrawn. Start takes snapshots of the scheme, DPad side and visibility; during a
 * tutorial step, leaving the screen writes those snapshots back and undoes the changes made here.
 * In that step, picking a scheme sets the level select's third teach flag, and flipping or hiding
 * sets the fourth. Both refresh methods end by asking the controller to reset its configuration.
 */
using System;
using UnityEngine;

public sealed class ScreenControls : ScreenBase
{
    /// <summary>
    /// Static snapshot of DPadOnLeft taken in Start; isSecondStart holds VirtualControlVisible and
    /// MyControl holds the scheme, and ActionBack restores all three during the tutorial step.
    /// </summary>
    private static bool isStart;

    private static bool isSecondStart;
    private GameController.ControlsConfiguration MyControl;

    public ButtonCheck ConfigDPad;

    public ButtonCheck ConfigSlide;

    public UILabel Info;

    public UISprite Scrim;

    public UILabel lbShowHide;

    public GameObject goOnScreenLeft;

    public GameObject goOnScreenRight;

    public GameObject goOnScreenSlide;

    public GameObject goOnScreenControlsLf;

    public GameObject goOnScreenControlsRt;

    public GameObject goOnScreenSlideHand;

    public GameObject goOnScreenDPadHandLf;

    public GameObject goOnScreenDPadHandRt;

    public GameObject goButtonFlip;

    public UILabel nameBtn;

    private void Start()
    {
        RefreshDPad();
        RefreshControls();
        // The scrim covers the game only when the screen is opened from pause, and the flip button
        // is hidden in that case.
        Scrim.enabled = UIController.GetInstance().InPause();
		InputCtrl.backPressedEvent += new InputCtrl.BackPressedDelegate(ActionBack);
        MyControl = GetController().GetGameController().Controls;
        isStart = GetController().GetGameController().DPadOnLeft;
        isSecondStart = GetController().GetGameController().VirtualControlVisible;
        // Labels the flip button for the current DPad side; ActionFlip uses the same pairing of
        // text and side.
        if(isStart == true)
        {
            nameBtn.text = "左手操作";
        }
        else
        {
            nameBtn.text = "右手操作";
        }
        goButtonFlip.SetActive(!UIController.GetInstance().InPause());
    }

    public override void OnNetworkError(string reason, Action callback)
    {
    }

    public void RefreshDPad()
    {
		// Visibility toggles the slide overlay and both control overlays and picks the Hide or
		// Show label; the DPad side then picks the left or right overlay.
		bool flag = GetController().GetGameController().VirtualControlVisible;
		goOnScreenSlide.SetActive(flag);
		goOnScreenControlsLf.SetActive(flag);
		goOnScreenControlsRt.SetActive(flag);
        if (flag)
		{
			lbShowHide.text = Localization.Get("STR_CONTROLS_HIDE");
		}
		else
		{
			lbShowHide.text = Localization.Get("STR_CONTROLS_SHOW");
		}
		flag = GetController().GetGameController().DPadOnLeft;
		goOnScreenLeft.SetActive(flag);
		goOnScreenRight.SetActive(!flag);
		GameController gameController = GetController().GetGameController();
        if (gameController != null)
        {
            gameController.ResetControllerConfig();
        }
    }

    public void RefreshControls()
    {
        // Checks exactly one of the two option buttons and shows the hand hints and description
        // for that scheme.
        if (GameController.ControlsConfiguration.DPAD == GetController().GetGameController().Controls)
        {
            ConfigDPad.Check();
            ConfigSlide.Uncheck();
            goOnScreenSlideHand.SetActive(false);
            goOnScreenDPadHandLf.SetActive(true);
            goOnScreenDPadHandRt.SetActive(true);
            Info.text = Localization.Get("STR_CONTROLS_DPAD_DESCRIPTION");
        }
        else
        {
            ConfigDPad.Uncheck();
            ConfigSlide.Check();
            goOnScreenSlideHand.SetActive(true);
            goOnScreenDPadHandLf.SetActive(false);
            goOnScreenDPadHandRt.SetActive(false);
            Info.text = Localization.Get("STR_CONTROLS_SLIDE_DESCRIPTION");
        }
        GameController gameController = GetController().GetGameController();
        if (gameController != null)
        {
            gameController.ResetControllerConfig();
        }
    }

    private void ActionBack()
    {
        Debug.Log("-------------Finished-------------20-------");
        Debug.Log("--------------------------20-------" + ScreenResults.isTeachStep);
        // MoveBackward runs first; the block below then writes the Start snapshots back and
        // refreshes both previews.
        MoveBackward();
        if (ScreenResults.isTeachStep == true)
        {
            Debug.Log("++++++++++++++++++++++++" + GetController().GetGameController().Controls);
            ScreenResults.isTeachStep = false;
            GetController().GetGameController().Controls = MyControl;
            RefreshControls();
            Debug.Log("++++++++++++++++++++++++" + GetController().GetGameController().DPadOnLeft);
	        Debug.Log("++++++++++++++++++++++++" + GetController().GetGameController().VirtualControlVisible);
			GetController().GetGameController().DPadOnLeft = isStart;
	        GetController().GetGameController().VirtualControlVisible = isSecondStart;
			Debug.Log("++++++++++++++++++++++++" + GetController().GetGameController().DPadOnLeft);
			Debug.Log("++++++++++++++++++++++++" + GetController().GetGameController().VirtualControlVisible);
            RefreshDPad();
        }
    }

    private void ActionDPad(GameObject source)
    {
        GetController().GetGameController().Controls = GameController.ControlsConfiguration.DPAD;
        RefreshControls();
        // Choosing a scheme during the tutorial step sets the third teach flag.
        if (ScreenResults.isTeachStep == true)
        {
            ScreenLevelSelect.isTeachThree = true;
            
            Debug.Log("=====================isTeachTwo====???????????");
        }
    }

    private void ActionSlide(GameObject source)
    {
        GetController().GetGameController().Controls = GameController.ControlsConfiguration.SLIDE;
        RefreshControls();
        if (ScreenResults.isTeachStep == true)
        {
            ScreenLevelSelect.isTeachThree = true;
            
            Debug.Log("=====================isTeachTwo====???????????");
        }
    }

    private void ActionFlip(GameObject source)
    {
        bool flag = GetController().GetGameController().DPadOnLeft;
        // The label is set for the side the DPad is about to move to, matching the text Start
        // shows for that side.
        if (flag == true)
        {
            nameBtn.text = "右手操作";
        }
        else
        {
            nameBtn.text = "左手操作";
        }
        GetController().GetGameController().DPadOnLeft = !flag;
        RefreshDPad();
        // Flipping during the tutorial step sets the fourth teach flag, as hiding does.
        if (ScreenResults.isTeachStep == true)
        {
            ScreenLevelSelect.isTeachFour = true;
            
            Debug.Log("=====================isTeachTwo====???????????");
        }
    }

    private void ActionHide(GameObject source)
    {
        bool flag = GetController().GetGameController().VirtualControlVisible;
        GetController().GetGameController().VirtualControlVisible = !flag;
        RefreshDPad();
        if (ScreenResults.isTeachStep == true)
        {
            ScreenLevelSelect.isTeachFour = true;
            
            Debug.Log("=====================isTeachTwo====???????????");
        }
    }

    private void OnDestroy()
    {
		// Removes the back handler added in Start.
		InputCtrl.backPressedEvent -= new InputCtrl.BackPressedDelegate(ActionBack);
    }
}
