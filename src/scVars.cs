/*
 * Holds game-wide settings, counters and purchase flags as static fields, so every script reads
 * and writes one shared copy whatever scene or scVars instance is loaded. Start fills the starting
 * item counts from PlayerPrefs and the notification texts from Localization. Until a scVars object
 * has started, those fields keep their zero or null defaults. Focus and pause events go straight
 * to InputCtrl. UIChoose routes a payment choice by the value of AndroidManager.UIControl, either
 * to AndroidManager or to a PayPanel screen.
 */
using System;
using UnityEngine;
using LitJson;

public sealed class scVars : MonoBehaviour {
	
	/// <summary>
	/// Both load flags start false, and nothing in this class changes them.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static bool bParseStoreLoaded = false;
	[NonSerializedAttribute] [HideInInspector] public static bool bParseTuningLoaded = false;
	
	[NonSerializedAttribute] [HideInInspector] public static string sCurrentLevelName = string.Empty;
    public static string sCurrentScentName = string.Empty;
    [NonSerializedAttribute] [HideInInspector] public static string sCurrentLevelDesc = string.Empty;
	
	[NonSerializedAttribute] [HideInInspector] public static bool bTitlePromoHasBeenShown = false;
	
	[NonSerializedAttribute] [HideInInspector] public static int iAdvertMinLevl = 10;
	[NonSerializedAttribute] [HideInInspector] public static float fAdvertMinTime = 240f;
	/// <summary>
	/// Starts at zero; scVars itself never advances this timer.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static float fAdvertTimer = 0;
	
	[NonSerializedAttribute] [HideInInspector] public static bool bFadeInOnWorldSelect = false;
	[NonSerializedAttribute] [HideInInspector] public static bool bSpinTutorHasBeenShown = false;
	[NonSerializedAttribute] [HideInInspector] public static bool bEventPromptHasBeenShown = false;
	[NonSerializedAttribute] [HideInInspector] public static string sWorldUnlockedName = string.Empty;
    [NonSerializedAttribute] [HideInInspector] public static string sWorldUnlockedImage = string.Empty;
	
	[NonSerializedAttribute] [HideInInspector] public static int iVideoViewLimit = 5;
	/// <summary>
	/// 3600 seconds is one hour.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static int iVideoViewTimer = 3600; //seconds
	
	[NonSerializedAttribute] [HideInInspector] public static int iRateThisApp = 9;
	[NonSerializedAttribute] [HideInInspector] public static int iRateThisAppDelay = 5; //days
	[NonSerializedAttribute] [HideInInspector] public static int iRepositionShopForProduct = 0;
	[NonSerializedAttribute] [HideInInspector] public static bool bUseTapjoy = true;
	
	[NonSerializedAttribute] [HideInInspector] public static int iThreeStarReward = 3;
	public static int iThreeStaminaReward = 5;
	[NonSerializedAttribute] [HideInInspector] public static int iIncentiveFacebook = 20;
	[NonSerializedAttribute] [HideInInspector] public static int iIncentiveTwitter = 10;
	[NonSerializedAttribute] [HideInInspector] public static int iIncentiveFollow = 10;
	
	[NonSerializedAttribute] [HideInInspector] public static int[] iNotify = new int[5] {24, 72, 144, 240, 360};
	/// <summary>
	/// Sized to five so the loop in Start, which runs i from 0 to 4, can fill every slot; a shorter
	/// array would throw there, and a longer one would keep null entries.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static string[] sNotify = new string[5];
	/// <summary>
	/// These three stay null until Start assigns their localized texts.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static string sNotifyTitle;
	[NonSerializedAttribute] [HideInInspector] public static string sNotifySubtitle;
	[NonSerializedAttribute] [HideInInspector] public static string sNotifyApple;
	
	[NonSerializedAttribute] [HideInInspector] public static bool bShowEvents = false;
	[NonSerializedAttribute] [HideInInspector] public static string sABTesting = string.Empty;
	
	/// <summary>
	/// Shared by all scripts and null until some code assigns it.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static JoystickNav scLastActiveControl;
	
	[NonSerializedAttribute] [HideInInspector] public static bool bNetworkErrorPopupVisible = false;
	
	
	/**
	 *	BOOSTS
	 */
	
	[NonSerializedAttribute] [HideInInspector] public static int spin_goldsm = 2;
	[NonSerializedAttribute] [HideInInspector] public static int spin_goldlg = 5;
	
	[NonSerializedAttribute] [HideInInspector] public static int spin_chestsm = 1;
	[NonSerializedAttribute] [HideInInspector] public static int spin_chestlg = 2;
	
	[NonSerializedAttribute] [HideInInspector] public static int spin_dynamite = 1;
	[NonSerializedAttribute] [HideInInspector] public static int spin_freeze = 1;
	[NonSerializedAttribute] [HideInInspector] public static int spin_score = 1;
	[NonSerializedAttribute] [HideInInspector] public static int spin_spyglass = 1;
	[NonSerializedAttribute] [HideInInspector] public static int spin_interval = 2;
	public static int spin_stamina = 1;
    public static int spin_physicalCoupon = 1;

	
	[NonSerializedAttribute] [HideInInspector] public static int vid_rewardgold = 1;
	[NonSerializedAttribute] [HideInInspector] public static int vid_rewardchest = 1;
	
	[NonSerializedAttribute] [HideInInspector] public static int init_life = 5;
	[NonSerializedAttribute] [HideInInspector] public static int init_energy = 5;

    /// <summary>
    /// Has no initializer: init_gold and the counts below stay 0 until Start reads them from
    /// PlayerPrefs.
    /// </summary>
    [NonSerializedAttribute]
    [HideInInspector]
    public static int init_gold;
    public static int init_stamina;
    public static int init_PhysicalCoupon;
    public static int init_chests;

    [NonSerializedAttribute]
    [HideInInspector]
    public static int init_dynamite;

    [NonSerializedAttribute]
    [HideInInspector]
    public static int init_freeze;

    [NonSerializedAttribute]
    [HideInInspector]
    public static int init_score;

    [NonSerializedAttribute]
    [HideInInspector]
    public static int init_spyglass;
	[NonSerializedAttribute] [HideInInspector] public static int continue_cost = 35;
    [NonSerializedAttribute]
    [HideInInspector]
	public static string continue_tutor = "2|4|6|8|10|12|14|16|18|20|22|35|35|35|35|35|35|35|35|35";
	    
	/// <summary>
	/// Eighteen comma-separated integers kept as one string, which this class does not parse.
	/// </summary>
	[NonSerializedAttribute] [HideInInspector] public static string sGatchaRewards = "62,85,47,23,10,30,10,4,15,5,1,8,13,0,18,22,0,28";

    public static string gameLevel;

    /// <summary>
    /// Starts null rather than empty, unlike the level and world strings above.
    /// </summary>
    public static string buyName = null;
    public static string buyOK = "STATE_COMPLETE_OK";
    public static string payOK = "STATE_COMPLETE_PAY";
    public static bool isBuyOk = false;

    /// <summary>
    /// Every purchase and boost flag from here down starts false, and scVars never writes any of
    /// them.
    /// </summary>
    public static bool isShiYuanBuyOk = false;
    public static bool isShiWuBuyOk = false;
    public static bool isErShiBuyOk = false;
    public static bool isSanShiBuyOk = false;
    public static bool isSanShiBuyGiftOk = false;
    public static bool isTiLiBuyOk = false;
    public static bool isVIPBuyOk = false;
    public static bool isCZLBBuyOk = false;

    public static bool isTSVIPBuyOk = false;
    public static bool isTSZJLBBuyOk = false;  
    public static bool isQUGQBuyOk = false;
    public static bool isWXTLBuyOk = false;
    
    public static bool isDynamite = false;
    public static bool isStopTime = false;
    public static bool isScore2x = false;
    public static bool isFreeFloat = false;
    public static bool isBuyReborn = false;
    public static bool isBuyNewPayerGift = false;
    public static bool IsBuySixYuanGift = false;

    /// <summary>
    /// Starts at -10; within this class, only the fallback branch of UIChoose changes it.
    /// </summary>
    public static int payNumb = -10;
    public static string SecondUI = "two";

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run every count here starts at
    /// zero; init_gold is read from the "_Premium" key.
    /// </summary>
    void Start() {
        init_stamina = PlayerPrefs.GetInt("_Stamina");
        init_chests = PlayerPrefs.GetInt("_Chests");
        init_dynamite = PlayerPrefs.GetInt("_dynamite");
        init_freeze = PlayerPrefs.GetInt("_freeze");
        init_score = PlayerPrefs.GetInt("_score");
        init_spyglass = PlayerPrefs.GetInt("_spyglass");
        init_PhysicalCoupon = PlayerPrefs.GetInt("_PhysicalCoupon");
        init_gold = PlayerPrefs.GetInt("_Premium");
        
        for( int i = 0; i < 5; ++i )
		{
			// Builds the keys STR_NOTIFICATION_0 through STR_NOTIFICATION_4 by appending the
			// index.
			sNotify[i] = Localization.Get("STR_NOTIFICATION_"+i);
		}
		sNotifyTitle = Localization.Get("STR_NOTIFICATION_TITLE");
		sNotifySubtitle = Localization.Get("STR_NOTIFICATION_SUBTITLE");
		sNotifyApple = Localization.Get("STR_NOTIFICATION_ACTION");
    }
	
	void OnApplicationFocus( bool bFocus )
	{
		// Passes the focus state to InputCtrl unchanged.
		InputCtrl.BDApplicationFocus( bFocus );
	}
	
	void OnApplicationPause( bool bPause )
	{
		// Passes the pause state to InputCtrl unchanged.
		InputCtrl.BDApplicationPause( bPause );

    }

    /// <summary>
    /// Picks one of three payment routes by the value of UIControl; the index is passed on
    /// unchanged.
    /// </summary>
    public static void UIChoose(int index)
    {
        // C# == on strings compares contents, so any UIControl value other than "OTHERPAY" or
        // "SMSPAY", null included, falls through to the PayPanel branch.
        if (AndroidManager.UIControl == "OTHERPAY")
        {
            AndroidManager.GetInstance().GetJavaFunc_4399(index);
        }
        else if (AndroidManager.UIControl == "SMSPAY")
        {
            // Under SMSPAY, only indices 1 and 3 go to GetJavaFunc_4399; UIChoose(2), for example,
            // calls GetJavaFunc(2).
            if(index == 1 || index == 3)
            {
                AndroidManager.GetInstance().GetJavaFunc_4399(index);
            }
            else
            {
                AndroidManager.GetInstance().GetJavaFunc(index);
            }
        }
        else
        {
            UIController.GetInstance().MyLoadScreen("PayPanel");
            // Written only after MyLoadScreen returns, so anything that reads payNumb during that
            // call still sees the previous value, such as the initial -10.
            payNumb = index;
        }
    }
}
