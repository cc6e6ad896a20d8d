/*
 * Runs a rewarded-video screen with a limited number of views, which regenerate by one every
 * iVideoInterval seconds. The count is saved in PlayerPrefs as vCur, and vTim holds the binary
 * DateTime of the last change. Most buttons and video callbacks only set iShowMessageNextUpdate to
 * a state code. Update applies that code once: it hides all messages, shows the one for the state,
 * grants the reward for states 2 and 3, and resets the code to 0. Update also runs the
 * regeneration timer and polls scOfferConnect for completed offers.
 */
using UnityEngine;

public sealed class ScreenVideoPlayer : ScreenBase
{
	public PanelOffer scOfferConnect;
	public GameObject goMsgDefault;
	public GameObject goMsgGotChest;
	public GameObject goMsgGotGold;
	public GameObject goMsgVideoAbort;
	public GameObject goMsgNoVideo;
	public GameObject goMsgOfferProg;
	public GameObject goMsgLoading;
	public GameObject goMsgTimer;
	public UILabel lbDefaultText;
	public UILabel lbGoldAwarded;
	public UILabel lbChestAwarded;
	public UILabel lbTimerText;
	public GameObject goBtnBack;
	public GameObject goBtnChest;
	public GameObject goBtnGold;
	public GameObject goBtnOffer;
	public GameObject goBtnTapjoy;
	public ParticleSystem ptKaboom;
	public GetInventory scInvChests;
	public GetInventory scInvGold;
	public AudioSource audEffect;

	private float _fKaboomTimer;
	private string _sRewardType = string.Empty;
	private System.DateTime dtLastView;
	private int _iGoldReward = 2;
	private int _iChestReward = 1;
	private int iVideoInterval = 300;
	private int iVideoViewMax = 5;
	private int iVideoViewCur;
	private float fCheckForOfferRewardTimer;
	/// <summary>
	/// Pending state code: 1 default, 2 chest reward, 3 gold reward, 4 aborted, 5 no video, 6
	/// loading, 7 cooldown timer, 8 offer in progress, 0 nothing pending.
	/// </summary>
	private int iShowMessageNextUpdate;
	JoystickNav navCurrent;
	JoystickNav navRememberLastControl;





	void Start()
	{
		_iGoldReward = scVars.vid_rewardgold;
		_iChestReward = scVars.vid_rewardchest;
		lbGoldAwarded.text = _iGoldReward.ToString() + " x";
		lbChestAwarded.text = _iChestReward.ToString() + " x";
		audEffect.volume = SoundManager.GetSfxVolume();
		iVideoInterval = scVars.iVideoViewTimer;
		iVideoViewMax = scVars.iVideoViewLimit;

		// A missing vCur starts the player at the full limit.
		iVideoViewCur = PlayerPrefs.GetInt("vCur", iVideoViewMax);
		dtLastView = System.DateTime.Now;
		if (!PlayerPrefs.HasKey("vTim")) {
			PlayerPrefs.SetString("vTim", System.DateTime.Now.ToBinary().ToString());
		}
		dtLastView = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("vTim")));
		// Catches up by adding one view per whole interval since vTim and stops at the limit. For
		// example, with a 300 s interval, 700 s elapsed and 2 of 5 views, two steps give 4 views
		// and move dtLastView 600 s ahead.
		while (System.DateTime.Now > dtLastView.AddSeconds(iVideoInterval))
		{
			iVideoViewCur++;
			dtLastView = dtLastView.AddSeconds(iVideoInterval);
			if (iVideoViewMax <= iVideoViewCur) break;
		}
		if (iVideoViewMax < iVideoViewCur) iVideoViewCur = iVideoViewMax;
		PlayerPrefs.SetInt("vCur", iVideoViewCur);
		PlayerPrefs.Save();

		iShowMessageNextUpdate = 1;
		// With views left, the saved vTim restarts from now; with none, the cooldown timer message
		// is queued.
		if (0 < iVideoViewCur)
		{
			PlayerPrefs.SetString("vTim", System.DateTime.Now.ToBinary().ToString());
		}
		else
		{
			iShowMessageNextUpdate = 7;
		}
		InputCtrl.backPressedEvent += ActionBack;
	}

	/// <summary>
	/// Fills the default text with the views left, hides every message, and shows the reward
	/// buttons only while a view remains; returns false when none remain.
	/// </summary>
	bool ClearMessages(bool bShowDefault = true)
	{
		bool bRet = true;
		lbDefaultText.text = string.Format(Localization.Get("STR_MISC_VIDEO_DEFAULT"), iVideoViewCur);
		goMsgDefault.SetActive(bShowDefault);
		goMsgGotChest.SetActive(false);
		goMsgGotGold.SetActive(false);
		goMsgVideoAbort.SetActive(false);
		goMsgOfferProg.SetActive(false);
		goMsgNoVideo.SetActive(false);
		goMsgLoading.SetActive(false);
		goMsgTimer.SetActive(false);

		if (1 > iVideoViewCur)
		{
			goBtnChest.SetActive(false);
			goBtnGold.SetActive(false);
			bRet = false;
		}
		else
		{
			goBtnChest.SetActive(true);
			goBtnGold.SetActive(true);
		}
		return bRet;
	}

	void RunVideo()
	{
		if (0 < iVideoViewCur)
		{
			ClearMessages(false);
			goMsgLoading.SetActive(true);
		}
		else
		{
			iShowMessageNextUpdate = 7;
		}
	}

	public void ActionOffer()
	{
		iShowMessageNextUpdate = 8;
        navCurrent = goBtnOffer.GetComponent<JoystickNav>();
    }

	public void ActionVideoChest()
	{
		_sRewardType = "chest";
		RunVideo();
		navCurrent = goBtnChest.GetComponent<JoystickNav>();
	}

	public void ActionVideoGold()
	{
		_sRewardType = "gold";
		RunVideo();
		navCurrent = goBtnGold.GetComponent<JoystickNav>();
	}

	public void ActionDefault()
	{
		iShowMessageNextUpdate = 1;
	}

	public void VideoEventIsAvailable(bool bState)
	{
		if (!bState)
		{
			iShowMessageNextUpdate = 5;
		}
	}

	public void VideoEventError(string sMessage)
	{
		iShowMessageNextUpdate = 5;
	}

	/// <summary>
	/// Only CLOSE_FINISHED spends a view and queues the reward chosen by the last button. When the
	/// last view is spent, focus moves from a hidden reward button to the offer button.
	/// </summary>
	public void VideoEventComplete(string sMessage)
	{
		if ("CLOSE_FINISHED" == sMessage)
		{
			if ("gold" == _sRewardType)
			{
				iShowMessageNextUpdate = 3;
			}
			else if ("chest" == _sRewardType)
			{
				iShowMessageNextUpdate = 2;
			}
			iVideoViewCur--;
			dtLastView = System.DateTime.Now;
			PlayerPrefs.SetInt("vCur", iVideoViewCur);
			PlayerPrefs.SetString("vTim", System.DateTime.Now.ToBinary().ToString());
			PlayerPrefs.Save();

			if (1 > iVideoViewCur)
			{
				goBtnChest.SetActive(false);
				goBtnGold.SetActive(false);
				if (goBtnChest.GetComponent<JoystickNav>() == navCurrent || goBtnGold.GetComponent<JoystickNav>() == navCurrent)
				{
					navCurrent.Deactivate();
					navCurrent = goBtnOffer.GetComponent<JoystickNav>();
					navCurrent.Activate();
				}
			}
		}
		else if ("CLOSE_ABORTED" == sMessage)
		{
			iShowMessageNextUpdate = 4;
		}else{
			iShowMessageNextUpdate = 5;
		}
	}

	/// <summary>
	/// Hides the particles and arms a one-second timer; Update restarts them when it runs out,
	/// using scaled time.
	/// </summary>
	void PlayKaboom()
	{
		ptKaboom.Stop();
		ptKaboom.Clear();
		ptKaboom.gameObject.SetActive(false);
		_fKaboomTimer = 1.0f;
	}

	public void ActionBack()
	{
		Debug.Log ("======================tuichu-----------------------1-------------");
		MoveBackward();
	}

	void Update()
	{
		if (0 < _fKaboomTimer)
		{
			_fKaboomTimer -= Time.deltaTime;
			if (0 >= _fKaboomTimer)
			{
				ptKaboom.gameObject.SetActive(true);
				ptKaboom.Play();
			}
		}
		System.TimeSpan tsTime = dtLastView.AddSeconds(iVideoInterval) - System.DateTime.Now;

		if (goMsgTimer.activeInHierarchy)
		{
			if (1 > iVideoViewCur)
			{
				lbTimerText.text = string.Format(Localization.Get("STR_MISC_VIDEO_TIME"),
					tsTime.Minutes, tsTime.Seconds);
			}
			else
			{
				iShowMessageNextUpdate = 1;
			}
		}
		// Regenerates one view and restarts the interval from now; at the cap, the interval still
		// restarts.
		if (0 > tsTime.TotalSeconds)
		{
			iVideoViewCur++;
			if (iVideoViewMax < iVideoViewCur) iVideoViewCur = iVideoViewMax;
			dtLastView = System.DateTime.Now;
			PlayerPrefs.SetInt("vCur", iVideoViewCur);
			PlayerPrefs.SetString("vTim", System.DateTime.Now.ToBinary().ToString());
			PlayerPrefs.Save();

			iShowMessageNextUpdate = 1;
		}

		if (0 < iShowMessageNextUpdate)
		{
			ClearMessages(false);
			Inventory scInventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
			// Reward states also add the items to Inventory and refresh the matching counter.
			switch (iShowMessageNextUpdate)
			{
			case 1:
				goMsgDefault.SetActive(true);
				break;
			case 2:
				goMsgGotChest.SetActive(true);
				goBtnChest.SetActive(true);
				goBtnGold.SetActive(true);
				goMsgTimer.SetActive(false);
				PlayKaboom();
				scInventory.AddItem(TileId.Token_Reward, _iChestReward);
				scInvChests.ForceUpdate();
				break;
			case 3:
				goMsgGotGold.SetActive(true);
				goBtnChest.SetActive(true);
				goBtnGold.SetActive(true);
				goMsgTimer.SetActive(false);
				dtLastView = System.DateTime.Now;
				PlayKaboom();
				scInventory.AddItem(TileId.Premium, _iGoldReward);
				scInvGold.ForceUpdate();
				break;
			case 4:
				goMsgVideoAbort.SetActive(true);
				break;
			case 5:
				goMsgNoVideo.SetActive(true);
				break;
			case 6:
				goMsgLoading.SetActive(true);
				break;
			case 7:
				goMsgTimer.SetActive(true);
				if (goBtnChest.GetComponent<JoystickNav>() == navCurrent || goBtnGold.GetComponent<JoystickNav>() == navCurrent)
				{
					navCurrent.Deactivate();
					navCurrent = goBtnOffer.GetComponent<JoystickNav>();
					navCurrent.Activate();
				}
				break;
			case 8:
				goMsgOfferProg.SetActive(true);
				fCheckForOfferRewardTimer = 4f;
				break;
			default:
				break;
			}
			iShowMessageNextUpdate = 0;

			// Runs after every state, so the reward buttons stay hidden and lose focus while no
			// views remain.
			if (1 > iVideoViewCur)
			{
				goBtnChest.SetActive(false);
				goBtnGold.SetActive(false);
				if (goBtnChest.GetComponent<JoystickNav>() == navCurrent || goBtnGold.GetComponent<JoystickNav>() == navCurrent)
				{
					navCurrent.Deactivate();
					navCurrent = goBtnOffer.GetComponent<JoystickNav>();
					navCurrent.Activate();
				}
			}
		}
		// The offer check runs every 60 s; state 8 sets it to run 4 s in.
		fCheckForOfferRewardTimer -= Time.unscaledDeltaTime;
		// The timer starts at zero, so the first check runs on the first frame. The focused
		// control is saved for OnPanelOfferClose to restore.
		if (0 > fCheckForOfferRewardTimer)
		{
			fCheckForOfferRewardTimer = 60f;
			navRememberLastControl = scVars.scLastActiveControl;
			if (scOfferConnect.CompleteOffers())
			{
				iShowMessageNextUpdate = 1;
			}
		}
	}

	void OnPanelOfferClose()
	{
		if (null != navRememberLastControl)
		{
			navRememberLastControl.Activate();
		}
	}

	void OnClosePopup(bool bStatus)
	{
	}

	void OnDestroy()
	{
		InputCtrl.backPressedEvent -= ActionBack;
	}
}
