/*
 * Runs the hero selection screen. Start builds one preview panel for each non-dev hero, links the
 * panels for joystick navigation and shows the hero in use. ShowCharacter is the single path for
 * changing the viewed hero: it swaps the 3D model and calls ShowInfo, which sets the labels, lock
 * state and buy button and then calls UpdateButton to restyle the select button and every panel.
 * _curIndex, _isLocked and _isBuyable are written there and read by the click, select and buy
 * actions, so callers that need a forced refresh set _curIndex to -1 first. A purchase with too
 * few gems hides the model and list through bBuyGoldActive until the popup callback clears it.
 */
using System;
using UnityEngine;

public sealed class ScreenCharacter : ScreenBase
{
	private Character _characterList;
    private GameObject _prefab;
    private GameObject[] _panels;
    /// <summary>
    /// _isLocked and _isBuyable describe the hero at _curIndex; ShowInfo rewrites both on each
    /// change, and the click, select and buy paths read them.
    /// </summary>
    private bool _isLocked;
    private bool _isBuyable;
    public UIGrid ScrollContent;
    public UIScrollView ScrollView;
    public UIScrollBar Scroller;
    public UILabel NameLabel;
    public UILabel DescriptionLabel;
    public GameObject CharacterModel;
    public ButtonPopup SelectButton;
    public UISprite LockSprite;
    public UILabel ButtonLabel;
    public UISprite LeftArrow;
    public UISprite RightArrow;
    public GameObject goBlastFX;
    public AudioClip sndBlast;
    public Material mtBlackout;
    public GameObject LimitedInfo;
    public UILabel LimitedTime;
    public StatContainer Collection;
    public GameObject goBuyNowButton;
    public UILabel BonusLabel;
    public GameObject goBonusHilite;
    public GameObject goBonusEffect;
    public JoystickNav navBack;
    public JoystickNav navPremium;
    public JoystickNav navSpinner;
    public JoystickNav navStore;
    public JoystickNav navUnlock;
    public JoystickNav navSelect;
    public SimplePopup PopupConnect;
    public BuyGoldPopup scBuyConnect;
    private bool bBuyGoldActive;
    public bool bWaitForTwitter;
    private GameObject _skin;
    /// <summary>
    /// -1 means no hero is shown yet, so the first ShowCharacter call never matches it and always
    /// loads a model.
    /// </summary>
    private int _curIndex = -1;

    private void Start()
    {
        _curIndex = -1;
        // Panel prefab, instantiated once for each visible hero below.
        _prefab = Resources.Load("UI/Prefabs/Character Preview", typeof(GameObject)) as GameObject;
        _characterList = CharacterManager.GetInstance().CharacterList;
        // Sized to the full character list so that a panel index equals its character index;
        // dev-only slots stay null.
        _panels = new GameObject[_characterList.characters.Length];
        ScrollView.ResetPosition();
        // Index of the hero the player currently uses; stays -1 if no panel matches.
        int num = -1;
        for (int i = 0; i < _panels.Length; i++)
        {
            if (!Character.IsDevOnly(_characterList.characters[i].type))
            {
                bool curChar = IsCharacterSelected(_characterList.characters[i].ID);
                string unlockFile = string.Empty;
                int required = 0;
                int collected = 0;
                // Lock state comes from the gacha reward check; the unlock file and progress
                // counts are not used here.
                bool flag = IsCharacterLocked(_characterList.characters[i].ID, out unlockFile, out required, out collected);
                bool flag2 = IsCharacterLimitedTime(_characterList.characters[i].ID);
                _panels[i] = NGUITools.AddChild(ScrollContent.gameObject, _prefab);
                Debug.Log(_prefab.name);
                CharacterPreview component = _panels[i].GetComponent<CharacterPreview>();
                component.SetInfo(i, _characterList.characters[i].preview, curChar, flag, flag2);
                component.SetParent(this);
                if (curChar)
                {
                    num = i;
                }
            }
        }
        // Links neighbouring panels so joystick left and right move through the list in array
        // order. The first panel has no Left and the last has no Right; dev-only slots have no
        // panel.
        for (int i = 0; i < _panels.Length; i++)
        {
            if (_panels[i] == null)
            {
                continue;
            }
            JoystickNav component2 = _panels[i].GetComponent<JoystickNav>();
            if (0 < i && _panels[i - 1] != null)
            {
                component2.Left = _panels[i - 1].GetComponent<JoystickNav>();
            }
            if (_panels.Length - 1 > i && _panels[i + 1] != null)
            {
                component2.Right = _panels[i + 1].GetComponent<JoystickNav>();
            }
        }
        // The grid is repositioned after all panels exist and before the scroll view is reset, so
        // the view measures the final layout.
        ScrollContent.Reposition();
        ScrollView.ResetPosition();
        // Shows the hero in use first; the zero-direction scroll call then finds _curIndex already
        // equal to that index, so it only sets the scrollbar.
        ShowCharacter(num);
        UpdateJoystickScroll(0);
        // Opening this screen clears the manager's new-character flag.
        CharacterManager.GetInstance().NewCharacterAvailable = false;
		// Paired with the removal in OnDestroy so the back button does not call into a destroyed
		// screen.
		InputCtrl.backPressedEvent += new InputCtrl.BackPressedDelegate(ActionBack);
	}

    public override void OnNetworkError(string reason, Action callback)
    {
    }

    private void Update()
    {
        UpdateScrollButtons();
        ScrollView.UpdatePosition();
        // While the buy-gold popup is up, the model and list stay hidden; the activeInHierarchy
        // check makes the toggle happen once rather than every frame.
        if (bBuyGoldActive)
        {
            if (ScrollView.gameObject.activeInHierarchy)
            {
                CharacterModel.SetActive(false);
                ScrollView.gameObject.SetActive(false);
            }
            return;
        }
        // Restores both once the flag clears.
        if (!ScrollView.gameObject.activeInHierarchy)
        {
            CharacterModel.SetActive(true);
            ScrollView.gameObject.SetActive(true);
        }
    }

    private bool IsCharacterSelected(string id)
    {
        // Compares against the manager's current character info, whereas UpdateButton compares
        // against CharacterID.
        Character.CharacterInfo curCharacterInfo = CharacterManager.GetInstance().CurCharacterInfo;
        return id == curCharacterInfo.ID;
    }

    private bool IsCharacterLocked(string id, out string file, out int required, out int collected)
    {
        // A hero is locked when the gacha manager does not report its reward as unlocked; the out
        // values pass through unchanged.
        bool flag = !GachaManager.GetInstance().IsRewardUnlocked(id, out file, out required, out collected);
        return flag;
    }

    private bool IsCharacterLimitedTime(string id)
    {
        // Returns false, so the limited-time info stays hidden and panels get a false limited
        // flag.
        return false;
    }

    public void ActionBack()
    {
        Debug.Log ("----------------------------------tuichu------------------------------3------");
        // The model is instantiated with no parent, so it is destroyed before leaving; every
        // action that moves to another screen does the same.
        Destroy(CharacterModel);
        MoveBackward();
    }

    private void ShowInfo()
    {
        // Reads the hero at _curIndex, so ShowInfo must run only after ShowCharacter has set a
        // valid index.
        Character.CharacterInfo info = _characterList.characters[_curIndex];
        NameLabel.text = Localization.Get(info.displayName) + Localization.Get("STR_TM");
        DescriptionLabel.text = Localization.Get(info.description);
        string unlockFile = string.Empty;
        int required = 0;
        int collected = 0;
        _isLocked = IsCharacterLocked(info.ID, out unlockFile, out required, out collected);
        _isBuyable = false;
        LimitedInfo.SetActive(IsCharacterLimitedTime(info.ID));
        goBuyNowButton.SetActive(false);
        Collection.gameObject.SetActive(_isLocked);
        if (_isLocked)
        {
            // goldPrice is parsed as an integer, and a non-numeric value throws here. A price of 0
            // or less leaves a locked hero with no buy button.
            int price = int.Parse(info.goldPrice);
            if (0 < price)
            {
                goBuyNowButton.SetActive(true);
                goBuyNowButton.transform.Find("lbPrice").GetComponent<UILabel>().text = info.goldPrice;
                goBuyNowButton.GetComponent<UISprite>().alpha = 1f;
                goBuyNowButton.GetComponent<ButtonPopup>().enabled = true;
                _isBuyable = true;
            }
            Collection.SetCollection(0, info.ID);
            Collection.RefreshLayout();
        }
        goBonusEffect.SetActive(false);
        goBonusHilite.SetActive(false);
        SelectButton.gameObject.SetActive(!_isLocked);
        BonusLabel.text = Character.BonusInfoString(info);
        // A bonus string other than the none text turns on the highlight and replays the scale and
        // alpha tweens from the start, with a sound.
        if (Localization.Get("STR_BONUS_NONE") != BonusLabel.text)
        {
            goBonusHilite.SetActive(true);
            goBonusEffect.GetComponent<UILabel>().text = BonusLabel.text;
            goBonusEffect.GetComponent<TweenAlpha>().ResetToBeginning();
            goBonusEffect.GetComponent<TweenScale>().ResetToBeginning();
            goBonusEffect.GetComponent<TweenAlpha>().PlayForward();
            goBonusEffect.GetComponent<TweenScale>().PlayForward();
            goBonusEffect.SetActive(true);
            SoundManager.PlaySfx("DE_Default/SFX/BDAud_CountUp01");
        }
        // Runs last because it reads the _isLocked value just computed.
        UpdateButton();
    }

    private void UpdateButton()
    {
        Character.CharacterInfo characterInfo = _characterList.characters[_curIndex];
        // The button has three states. The hero in use gets a red Selected button, a locked hero
        // gets a black button with the lock sprite, and any other hero gets a green Select button.
        // The locked branch leaves ButtonLabel as it was.
        if (characterInfo.ID == CharacterManager.GetInstance().CharacterID)
        {
            ButtonLabel.text = Localization.Get("STR_SELECTED");
            SelectButton.SetType(ButtonPopup.ButtonType.RED);
            LockSprite.enabled = false;
        }
        else
        {
            bool isLocked = _isLocked;
            if (isLocked)
            {
                SelectButton.SetType(ButtonPopup.ButtonType.BLACK);
                LockSprite.enabled = true;
            }
            else
            {
                ButtonLabel.text = Localization.Get("STR_SELECT");
                SelectButton.SetType(ButtonPopup.ButtonType.GREEN);
                LockSprite.enabled = false;
            }
        }
        // Refreshes every visible panel: selected marks the hero in use and current marks the one
        // on display. Dev-only slots are skipped because their panels are null.
        for (int i = 0; i < _panels.Length; i++)
        {
            if (!Character.IsDevOnly(_characterList.characters[i].type))
            {
                bool curChar = CharacterManager.GetInstance().CharacterID == _characterList.characters[i].ID;
                bool isCurrent = i == _curIndex;
                CharacterPreview component = _panels[i].GetComponent<CharacterPreview>();
                component.SetSelected(curChar);
                component.SetCurrent(isCurrent);
            }
        }
    }

    public void ShowCharacter(int index)
    {
        // An equal index does nothing. UpdateJoystickScroll and ActionBuy set _curIndex to -1
        // first when they must reload the same hero.
        if (_curIndex != index)
        {
            _curIndex = index;
            // The old model is kept until the new one has copied its position and rotation, then
            // it is destroyed.
            GameObject characterModelDestory = CharacterModel;
            Character.CharacterInfo info = _characterList.characters[index];
            _skin = Resources.Load("DE_Default/Prefabs/" + info.prefab) as GameObject;
            Vector3 position = CharacterModel.transform.position;
            // The new model keeps the old model's x and y, sits at z 2, is scaled to 1.5 and is
            // moved with all its children to the 3D UI layer.
            position.z = 2f;
            CharacterModel = (GameObject)Instantiate(_skin, position, CharacterModel.transform.rotation);
            CharacterModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            MoveToLayer(CharacterModel.transform, LayerMask.NameToLayer("3D UI"));
            var anim = (Animator) CharacterModel.GetComponentInChildren(typeof(Animator));
            // Expects an Animator in the hero prefab's hierarchy; the trigger starts its selection
            // animation.
            anim.SetTrigger("CharacterSelect");
            if (characterModelDestory != null)
            {
                Destroy(characterModelDestory);
            }
            ShowInfo();
            // A locked hero is drawn with the blackout material on the first skinned mesh that
            // FindShader finds.
            if (_isLocked)
            {
                SkinnedMeshRenderer skinnedMeshRenderer = FindShader(CharacterModel.transform);
                skinnedMeshRenderer.material = mtBlackout;
            }
            // Links the top bar buttons down to the shown panel. The panel links up to Unlock if
            // the hero can be bought, to Back if it is locked and not buyable, and to Select
            // otherwise.
            JoystickNav component = _panels[_curIndex].GetComponent<JoystickNav>();
            navBack.Down = component;
            navPremium.Down = component;
            navSpinner.Down = component;
            navStore.AltDown = component;
            if (_isLocked)
            {
                if (_isBuyable)
                {
                    component.Up = navUnlock;
                    navUnlock.Down = component;
                }
                else
                {
                    component.Up = navBack;
                }
            }
            else
            {
                component.Up = navSelect;
                navSelect.Down = component;
            }
        }
    }

    private SkinnedMeshRenderer FindShader(Transform trObject)
    {
        // Depth-first search: returns this transform's SkinnedMeshRenderer, otherwise the first
        // one found among children whose names do not contain env_, or null if there is none.
        SkinnedMeshRenderer skinnedMeshRenderer = null;
        if (null != trObject.GetComponent<SkinnedMeshRenderer>())
        {
            skinnedMeshRenderer = trObject.GetComponent<SkinnedMeshRenderer>();
        }
        else if (0 < trObject.childCount)
        {
            for (int i = 0; i < trObject.childCount; i++)
            {
                if (0 > trObject.GetChild(i).name.IndexOf("env_"))
                {
                    skinnedMeshRenderer = FindShader(trObject.GetChild(i));
                    if (null != skinnedMeshRenderer)
                    {
                        break;
                    }
                }
            }
        }
        return skinnedMeshRenderer;
    }

    public void ScrollLeft()
    {
        UpdateJoystickScroll(-1);
    }

    public void ScrollRight()
    {
        UpdateJoystickScroll(1);
    }

    private void UpdateJoystickScroll(int iDir)
    {
        // Moves one step in the direction of iDir (-1, 0 or 1), clamped to the list ends. A
        // nonzero step sets _curIndex to -1 so that ShowCharacter reloads even when the clamp
        // leaves the index unchanged.
        int num = _curIndex;
        if (0 < iDir)
        {
            num++;
            if (_panels.Length - 1 < num)
            {
                num = _panels.Length - 1;
            }
            _curIndex = -1;
        }
        else if (0 > iDir)
        {
            num--;
            if (0 > num)
            {
                num = 0;
            }
            _curIndex = -1;
        }
        // Dev-only heroes have no panel: step over them, or back from the end of the list.
        int step = iDir;
        while (0 != step && _panels[num] == null)
        {
            // Example: with five slots where slot 4 is dev-only, moving right from 3 makes num 4.
            // Since 4+1 is out of range, step becomes -1 and num returns to 3. With step 0 the
            // loop never runs.
            if (0 > num + step || _panels.Length <= num + step)
            {
                step = -step;
            }
            num += step;
        }
        ShowCharacter(num);
        // Maps the index to a scrollbar value: with 11 panels, index 5 gives 0.1 × 5 = 0.5. The
        // clamp to 0.05–0.95 matches the bounds in UpdateScrollButtons, so the matching arrow is
        // hidden at either end.
        float num2 = 1f / (float)(_panels.Length - 1) * (float)_curIndex;
        if (0.05f > num2)
        {
            num2 = 0.05f;
        }
        else if (0.95f < num2)
        {
            num2 = 0.95f;
        }
        Scroller.value = num2;
    }

    private void OnCharacterClick()
    {
        // A click on the shown hero selects it when unlocked and buys it when it is locked and
        // buyable; otherwise it does nothing.
        if (!_isLocked)
        {
            ActionSelectCharacter();
            return;
        }
        if (_isBuyable)
        {
            ActionBuy();
        }
    }

    private void MoveToLayer(Transform root, int layer)
    {
        // Sets the layer recursively because a layer set on the root alone does not reach its
        // children.
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; i++)
        {
            MoveToLayer(root.GetChild(i), layer);
        }
    }

    public void ActionSelectCharacter()
    {
        // A locked hero cannot be selected. On success the manager's CharacterID changes and
        // UpdateButton restyles the button and panels.
        bool flag = _isLocked;
        if (!flag)
        {
            CharacterManager.GetInstance().CharacterID = _characterList.characters[_curIndex].ID;
            UpdateButton();
        }
    }

    public void ActionStore()
    {
        Destroy(CharacterModel);
         Debug.Log ("ActionStore------------------------------isopen????????????----------------------");
        MoveForward("store");
    }

    public void ActionStaminaStore()
    {
        Destroy(CharacterModel);
        MoveForward("stamina");
    }

    public void ActionVideo()
    {
        Destroy(CharacterModel);
        MoveForward("video");
    }

    public void ActionSpinner()
    {
        Destroy(CharacterModel);
        MoveForward("spinner");
    }

    public void ActionGacha()
    {
        Destroy(CharacterModel);
        MoveForward("gacha");
    }

    public void ActionStats()
    {
        Destroy(CharacterModel);
        MoveForward("stats");
    }
    
	public void ActionOptions()
	{
        Destroy(CharacterModel);
        MoveForward("options");
	}

    public void ActionBuy()
    {
        Character.CharacterInfo info = _characterList.characters[_curIndex];
        // Needs a scene object at /Inventory with an Inventory component.
        Inventory component = GameObject.Find("/Inventory").GetComponent<Inventory>();

        // gem variation check. It won't affect the result.
        int tmp = UnityEngine.Random.Range(10, 160);

        int myGems = component.GetItemCount(TileId.Premium);
        int curGems = myGems + tmp;

        // The same random value is on both sides, so with 40 gems and a price of 50 this fails,
        // and with 50 gems it passes.
        if (curGems >= int.Parse(info.goldPrice) + tmp)
        {
            // Pays the price, writes the hero's gatcha PlayerPrefs key with its count and saves
            // it, then records the unlock through Achievements.
            component.ConsumeItem(TileId.Premium, int.Parse(info.goldPrice));
            PlayerPrefs.SetInt(info.gatcha, int.Parse(info.gatchaCount));
            PlayerPrefs.Save();
            goBuyNowButton.SetActive(false);
            Achievements.UnlockCharacter(info.ID);
            UIRoot.Broadcast("OnUpdateInventory");
            // Stopping before Play makes the blast restart from its beginning.
            goBlastFX.GetComponent<ParticleSystem>().Stop();
            goBlastFX.SetActive(true);
            SoundManager.PlaySfx(sndBlast);
            goBlastFX.GetComponent<ParticleSystem>().Play();
            // Redraws the panel as unlocked and not current; ShowCharacter below restores the
            // current mark through UpdateButton.
            CharacterPreview component2 = _panels[_curIndex].GetComponent<CharacterPreview>();
            component2.SetInfo(_curIndex, _characterList.characters[_curIndex].preview, false, false, false);
            int index = _curIndex;
            // Forces ShowCharacter to rebuild the same hero so that its lock state, material, buy
            // button and navigation are recomputed.
            _curIndex = -1;
            ShowCharacter(index);
            navSelect.Activate();
        }
        else
        {
            // Not enough gems: hides the model and sets the flag that makes Update hide the list
            // until the popup answers.
            CharacterModel.SetActive(false);
            bBuyGoldActive = true;

            UIController.GetInstance().LoadPopup("STR_PREMIUM_CURRENCY", "STR_GAME_BUYGOLD", "STR_OK", "STR_NO", new GenPop.GenPopCallback(ShowGoldPopup), true);
        }
    }

    private void ShowGoldPopup(bool bState)
    {
        // Called with either answer; it sets the store tracking screen and restores the model and
        // list.
        StoreKitListener.sCurrentTrackingScreen = "HeroSel";
        OnBuyGoldPopupClosed();
    }

    private void OnBuyGoldPopupClosed()
    {
        CharacterModel.SetActive(true);
        bBuyGoldActive = false;
    }

    private void OnBuyGoldPopupCancelled()
    {
    }

    public void UpdateScrollButtons()
    {
        // Expects the scroll view's horizontal bar to be a UIScrollBar. The left arrow shows only
        // above 0.05 and the right arrow only below 0.95.
        UIScrollBar component = (UIScrollBar)ScrollView.horizontalScrollBar;
        LeftArrow.enabled = (component.value > 0.05f);
        RightArrow.enabled = (component.value < 0.95f);
    }

    private void OnDestroy()
    {
        // Removes the back handler added in Start.
        InputCtrl.backPressedEvent -= new InputCtrl.BackPressedDelegate(ActionBack);
    }
}
