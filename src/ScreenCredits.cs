/*
 * Shows the credits text scrolling upward on its own, lets the player drag it, and opens external
 * pages from link buttons. StartCredits loads the text, device ID, version and logo and places the
 * text below the screen; Update then scrolls it until it passes the finish height. That end and
 * the back button both go through FinishedCredits, which unloads the loaded assets before moving
 * back.
 */
using System;
using UnityEngine;

public sealed class ScreenCredits : ScreenBase
{
    private const float _scrolldelay = 1f;

    private const float _scrollspeed = 40f;

    private float _autoScrollStart;

    public GameObject goWatermark;

    private TextAsset file;

    public UILabel Text;
    public UILabel UserID;

    public UILabel Version;

    public UITexture Logo;

    private Texture2D _logo;

    private bool _isPressed;

    private float _startY;

    private float _finishY;

    private void Start()
    {
        _isPressed = false;
        StartCredits();
        InputCtrl.backPressedEvent += new InputCtrl.BackPressedDelegate(ActionBack);
    }

    private void Update()
    {
        // Auto-scroll moves at 40 units per second unless the text is pressed or a drag happened
        // within the last second.
        if (!_isPressed && Time.time >= _autoScrollStart)
        {
            AdjustY(_scrollspeed * Time.deltaTime);
            if (Text.transform.localPosition.y >= _finishY)
            {
                FinishedCredits();
            }
        }
    }

    public void StartCredits()
    {
        string text = "English";
        file = (Resources.Load("UI/Credits/" + text, typeof(TextAsset)) as TextAsset);
        Text.text = file.text;
        UserID.text = SystemInfo.deviceUniqueIdentifier;
        string b = string.Empty;
        b = " FREE";
        b += " (ANDROID)";
        Version.text = Controller.GetInstance().Version + b;
        // Example: an 800 pixel screen, text height 2000 and font size 20 give a start of -400 and
        // a finish of 2000 + 400 + 80 = 2480, about 72 seconds of scrolling.
        _startY = -Screen.height / 2f;
        _finishY = Text.height;
        _finishY += Screen.height / 2f;
        _finishY += Text.fontSize * 4;
        _autoScrollStart = Time.time;
        // AdjustY adds to the current position, so this offsets the text from wherever the label
        // starts.
        AdjustY(_startY); 
        _logo = Resources.Load < Texture2D >("UI/Preview/UD/BD_Logo");
        Logo.mainTexture = _logo;
    }

    public override void OnNetworkError(string reason, Action callback)
    {
    }

    private void ActionBack()
    {
        Debug.Log("-------------Finished------------300-------");
        FinishedCredits();
    }

    private void ActionPrivacy()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    private void ActionEULA()
    {
        Application.OpenURL("http://www.studio.example/");
    }

    private void ActionSupport()
    {
        Application.OpenURL("mailto:support@studio.example");
    }

    public void FinishedCredits()
    {
        // References are cleared before unloading so that UnloadUnusedAssets can release the
        // assets.
        Logo.mainTexture = null;
        Resources.UnloadAsset(_logo);
        _logo = null;
        Resources.UnloadAsset(file);
        Text.text = string.Empty;
        file = null;
        Resources.UnloadUnusedAssets();
        MoveBackward();
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            _isPressed = true;
        }
        else
        {
            _isPressed = false;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (_isPressed)
        {
            AdjustY(delta.y);
            _autoScrollStart = Time.time + 1f;
        }
    }

    private void AdjustY(float delta)
    {
        // Only the lower bound is clamped, so dragging down never goes below the start; past the
        // finish height, the credits end once auto-scroll resumes.
        Vector3 localPosition = Text.transform.localPosition;
        localPosition.y += delta;
        if (localPosition.y < _startY)
        {
            localPosition.y = _startY;
        }
        Text.transform.localPosition = localPosition;
    }

    private void OnDestroy()
    {
        InputCtrl.backPressedEvent -= new InputCtrl.BackPressedDelegate(ActionBack);
    }
}
