/*
 * A free camera view from the game. Start hides the HUD, fills the labels from the game
 * controller, turns on the spyglass vignette and plays the extra-time bonus message. Each frame
 * the OK button leaves the view; otherwise the stick pans the camera within clamped bounds.
 * Leaving turns the vignette off and restores the HUD before moving back.
 */
using UnityEngine;

public sealed class ScreenFreefloat : ScreenBase
{
    private const float _panSpeed = 5f;

    public UILabel Score;

    public UILabel Diamonds;

    public UILabel Clock;

    public UISprite Star1;

    public UISprite Star2;

    public UISprite Star3;

    public UILabel TreasureChests;

    public GameObject goJoypadGreen;

    public GameObject goBonusMessage;
    public UILabel lbBonusText;
    public TweenScale twBonusTweenScale;
    public TweenAlpha twBonusTweenAlpha;

    private void Start()
    {
        GameController gameController = GetController().GetGameController();
        gameController.HideHUD();
        TreasureChests.text = gameController.GetTokens().ToString();
        Score.text = gameController.GetScore().ToString();
        Clock.text = gameController.GetTimeLeft().ToString();
        Debug.Log("++++++++++++++++++" + gameController.GetTimeLeft());
        Diamonds.text = gameController.GetDiamonds() + "/" + gameController.GetDiamondsToComplete();
        // Fills one star sprite for each earned star, up to three; with zero stars, all keep their
        // default sprite.
        int stars = gameController.GetStars();
        if (0 < stars)
        {
            Star1.spriteName = "hud_icn_star";
        }
        if (1 < stars)
        {
            Star2.spriteName = "hud_icn_star";
        }
        if (2 < stars)
        {
            Star3.spriteName = "hud_icn_star";
        }
        InputCtrl.backPressedEvent += new InputCtrl.BackPressedDelegate(ActionBack);
        goJoypadGreen.SetActive(InputCtrl.IsJoystickConnected());
        GameObject.Find ("/PIV/TitleRoot/Main Camera").GetComponent<CameraController> ().SetSpyglassVignette (true);

        lbBonusText.text = string.Format(Localization.Get("STR_MISC_EXTRATIME"), 15);
        goBonusMessage.SetActive(true);
        twBonusTweenScale.ResetToBeginning();
        twBonusTweenAlpha.ResetToBeginning();
        twBonusTweenScale.PlayForward();
        twBonusTweenAlpha.PlayForward();
    }

    private void Update()
    {
        if (InputCtrl.GetButtonDown("OK"))
        {
            InputCtrl.Consume("OK");
            ActionBack();
            return;
        }
        // The stick value is scaled by -5 here and by -0.01 in OnDrag, so a full right tilt moves
        // the camera +0.05 on x each frame.
        Vector2 delta = new Vector2();
        delta.x += InputCtrl.GetAxis("Horizontal") * -5f;
        delta.y += InputCtrl.GetAxis("Vertical") * -5f;
        OnDrag(delta);
    }

    private void ActionBack()
    {
        Debug.Log("-------------Finished------------130-------");
        GameObject.Find ("/PIV/TitleRoot/Main Camera").GetComponent<CameraController> ().SetSpyglassVignette (false);
        GetController().GetGameController().ShowHUD();
        MoveBackward();
    }

    private void OnDrag(Vector2 delta)
    {
        CameraController component = GetController().GetGameController().mainCamera.GetComponent<CameraController>();
        Vector3 localPosition = component.transform.localPosition;
        localPosition.x += delta.x * -0.01f;
        localPosition.y += delta.y * -0.01f;
        // ClampCameraTargetPos keeps the panned position within the camera's allowed area.
        component.transform.localPosition = component.ClampCameraTargetPos(localPosition);
    }

    private void OnDestroy()
    {
		InputCtrl.backPressedEvent -= new InputCtrl.BackPressedDelegate(ActionBack);
    }
}
