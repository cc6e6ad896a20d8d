/*
 * Shows the pre-level intro overlay and dismisses it when the player confirms. Init fills the
 * labels, stars and high score from the level's row in the "levelprefs" CSV and subscribes
 * ActionOk to the back-press event. ActionOk runs at most once per overlay: it replays the three
 * panel tweens and starts a short fader countdown. Update then fades the fader out in unscaled
 * time and unloads the overlay only after the countdown has passed zero and OnPanelSlideDone has
 * been called.
 */
using System;
using UnityEngine;

public sealed class ScreenIntroOverlay : MonoBehaviour
{
    public UILabel lbTitle;

    public UILabel lbLevelName;

    public UILabel lbSponsor;

    public UILabel lbTime;

    public UILabel lbGems;

    public GameObject goStar1;

    public GameObject goStar2;

    public GameObject goStar3;

    public UILabel lbHighscore;

    public TweenPosition twTopPanel;

    public TweenPosition twLeftPanel;

    public TweenPosition twBottomPanel;

    public UISprite spFader;

    public scSimpleDrag scDragSource;

    public UISprite spInfoBoxLarge;

    public UISprite spInfoBottomLarge;

    public GameObject goPlayButton;

    public GameObject goNoInternetInfoBox;

    private bool bFinished;

    /// <summary>
    /// Set by OnPanelSlideDone; unloading waits for it so the panels are not removed in mid-slide.
    /// </summary>
    private bool bDonePanelSlideOut;

    private int iPrefIdx;

    private scCSV oLevelPrefs = new scCSV();

    /// <summary>
    /// Fader countdown in seconds, started at 0.1 by ActionOk and written straight into the fader
    /// alpha each frame.
    /// </summary>
    private float fTimer;

    public void Init(Level clLevel, UIController scGameController, int iStars, int iScore)
    {
        base.enabled = true;
        spFader.alpha = 0.3f;
        oLevelPrefs.LoadCSVFromResource("levelprefs", true);
        iPrefIdx = oLevelPrefs.Find(clLevel.name);
        Debug.Log((object)("iPrefIdx" + iPrefIdx));
        WorldsInfo worldsInfo = WorldsInfo.Load();
        string text = oLevelPrefs.Get(iPrefIdx, "title");
        Debug.Log((object)("sTitle+" + text));
        Debug.Log((object)(" sTitle.Length+" + text.Length));
        // A title shorter than two characters counts as missing and is replaced by the formatted
        // cave name of the current level flow and level.
        if (2 > text.Length)
        {
            text = worldsInfo.FormatCaveName(Controller.GetInstance().GetLevelFlow().name, Controller.GetInstance().GetLevel());
            Debug.Log((object)("sTitle" + text));
        }
        string text2 = oLevelPrefs.Get(iPrefIdx, "longname");
        Debug.Log((object)("sDesc" + text2));
        scVars.gameLevel = text2;
        // The analytics event uses the "longname" value as read, before the title fallback below
        // replaces a short one.
        Umeng.GA.StartLevel("level" + text2);
        if (2 > text2.Length)
        {
            text2 = oLevelPrefs.Get(iPrefIdx, "title");
            Debug.Log((object)("sDesc" + text2));
        }
        lbTitle.text = text;
        lbLevelName.text = text2;
        scVars.sCurrentLevelName = text;
        scVars.sCurrentLevelDesc = text2;
        goPlayButton.SetActive(true);
        goNoInternetInfoBox.SetActive(false);
        ((Component)lbLevelName).transform.localPosition = ((Component)lbLevelName).transform.localPosition - new Vector3(0f, -14f, 0f);
        ((Component)lbSponsor).gameObject.SetActive(false);
        lbTime.text = clLevel.timeToComplete.ToString();
        // The "0,0" format adds group separators, so 12345 is shown as "12,345" under a
        // comma-grouping culture.
        lbGems.text = clLevel.diamondsToComplete.ToString("0,0");
        goStar3.SetActive(false);
        goStar2.SetActive(false);
        goStar1.SetActive(false);
        // Stars are cumulative: iStars 2 fails the first test and passes the next two, so stars 1
        // and 2 are shown and star 3 stays hidden.
        if (2 < iStars)
        {
            goStar3.SetActive(true);
        }
        if (1 < iStars)
        {
            goStar2.SetActive(true);
        }
        if (0 < iStars)
        {
            goStar1.SetActive(true);
        }
        if (0 < iScore)
        {
            // Only reached for a positive score, because "#,#" renders 0 as an empty string.
            lbHighscore.text = Localization.Get("STR_MISC_INTRO_HIGHSCORE") + " " + iScore.ToString("#,#");
        }
        else
        {
            lbHighscore.text = string.Empty;
        }
        InputCtrl.backPressedEvent += ActionOk;
    }

    public void OnNetworkError(string reason, Action callback)
    {
    }

    private void Update()
    {
        if (bFinished)
        {
            if ((UnityEngine.Object)null != (UnityEngine.Object)spFader)
            {
                // Unscaled time keeps the fade running even when the game's time scale is zero.
                fTimer -= Time.unscaledDeltaTime;
                spFader.alpha = fTimer;
                if (0f > fTimer && bDonePanelSlideOut)
                {
                    // The event is unsubscribed before unloading so a later back press cannot
                    // reach this removed overlay.
                    InputCtrl.backPressedEvent -= ActionOk;
                    UIController.GetInstance().UnloadIntroOverlay();
                }
            }
        }
        else if (InputCtrl.GetButtonDown("Pause"))
        {
            InputCtrl.Consume("Pause");
            ActionOk();
        }
    }

    public void OnPanelSlideDone()
    {
        bDonePanelSlideOut = true;
    }

    public void ActionBack()
    {
        Debug.Log((object)"-------------Finished------------150-------");
        UIController.GetInstance().MoveForward("title");
    }

    private void ActionOk()
    {
        Debug.Log((object)"-------------ActionOk------------00000-------");
        // The guard makes a second confirm, from either the back event or the Pause button, do
        // nothing once the exit has begun.
        if (!bFinished)
        {
            bFinished = true;
            if ((UnityEngine.Object)null != (UnityEngine.Object)twTopPanel)
            {
                twTopPanel.ResetToBeginning();
                twTopPanel.PlayForward();
                twLeftPanel.ResetToBeginning();
                twLeftPanel.PlayForward();
                twBottomPanel.ResetToBeginning();
                twBottomPanel.PlayForward();
            }
            fTimer = 0.1f;
        }
    }
}
