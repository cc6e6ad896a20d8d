/*
 * A scene singleton that opens mystery boxes paid for with tokens. Start fills the percentage
 * tables from a comma-separated config string and loads box entries from MysteryBox.Load. OpenBox
 * rolls a rarity, which fixes how many prizes are drawn. Each prize is then drawn by weight from a
 * charm, power-up or currency pool and granted to the Inventory or counted in PlayerPrefs.
 * Collected counts are stored in PlayerPrefs under each charm ID and cap how often limited entries
 * can be drawn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GachaManager : MonoBehaviour {

	/// <summary>
	/// Set only in Start; every method that reads charms needs Start to have run first.
	/// </summary>
	private MysteryBox _mysteryBox;

	public class PlayerEventInfo
	{
		public Dictionary<string, int> items;
		public List<string> sets;
	}
	
	public class ItemData
	{
		public string item;
		public int amount;
	}
	
	public class ConsumableData
	{
		public string consumable;
		public int amount;
	}

	public class CurrencyData
	{
		public string currency;
		public int amount;
	}
	

	[Flags]
	public enum Rarity : uint
	{
		COMMON = 0,  
		SPECIAL = 1,
		RARE = 2,
		LEGENDARY = 4,
	}

	/// <summary>
	/// A payout is the number of prizes drawn from one box of that rarity.
	/// </summary>
	public const int COMMON_PAYOUT = 1;
	public const int SPECIAL_PAYOUT = 2;
    public const int RARE_PAYOUT = 3;
    public const int LEGENDARY_PAYOUT = 10;


	/// <summary>
	/// Each table has one column per token tier: 0 for plain and event tokens, 1 for reward tokens,
	/// 2 for purchase tokens. Start overwrites these defaults.
	/// </summary>
	private float[] COMMON_PERCENTAGE = new float[] { 62f, 85f, 47f };
	private float[] SPECIAL_PERCENTAGE = new float[] { 23f, 10f, 30f };
	private float[] RARE_PERCENTAGE = new float[] { 10f, 4f, 15f };
	private float[] LEGENDARY_PERCENTAGE = new float[] { 5f, 1f, 8f };
	private float[] POWERUP_PERCENTAGE = new float[] { 13f, 0f, 18f };
	private float[] CURRENCY_PERCENTAGE = new float[] { 22f, 0f, 28f };

	
	private Dictionary<Rarity, int> _rarityPayout = null;

	/// <summary>
	/// Set in Awake; GetInstance returns null until some instance has woken.
	/// </summary>
	private static GachaManager _instance = null;
	
	protected GachaManager() {}

	
	public static GachaManager GetInstance()
	{
		return _instance;
	}


	protected void Awake()
	{
		// A second instance destroys its own GameObject, so the first one stays the singleton.
		if (_instance != null && _instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		_instance = this;
	}
	
	private void Start () 
	{
		// Needs at least 18 numbers, three per table in the order below; fewer throws
		// IndexOutOfRangeException, and text that isn't a number throws FormatException under
		// float.Parse's current-culture rules.
		string[] sGatchaRewards = scVars.sGatchaRewards.Split (',');
		COMMON_PERCENTAGE [0] = float.Parse (sGatchaRewards[0]);
		COMMON_PERCENTAGE [1] = float.Parse (sGatchaRewards[1]);
		COMMON_PERCENTAGE [2] = float.Parse (sGatchaRewards[2]);
		
		SPECIAL_PERCENTAGE [0] = float.Parse (sGatchaRewards[3]);
		SPECIAL_PERCENTAGE [1] = float.Parse (sGatchaRewards[4]);
		SPECIAL_PERCENTAGE [2] = float.Parse (sGatchaRewards[5]);
		
		RARE_PERCENTAGE [0] = float.Parse (sGatchaRewards[6]);
		RARE_PERCENTAGE [1] = float.Parse (sGatchaRewards[7]);
		RARE_PERCENTAGE [2] = float.Parse (sGatchaRewards[8]);
		
		LEGENDARY_PERCENTAGE [0] = float.Parse (sGatchaRewards[9]);
		LEGENDARY_PERCENTAGE [1] = float.Parse (sGatchaRewards[10]);
		LEGENDARY_PERCENTAGE [2] = float.Parse (sGatchaRewards[11]);
		
		POWERUP_PERCENTAGE [0] = float.Parse (sGatchaRewards[12]);
		POWERUP_PERCENTAGE [1] = float.Parse (sGatchaRewards[13]);
		POWERUP_PERCENTAGE [2] = float.Parse (sGatchaRewards[14]);
		
		CURRENCY_PERCENTAGE [0] = float.Parse (sGatchaRewards[15]);
		CURRENCY_PERCENTAGE [1] = float.Parse (sGatchaRewards[16]);
		CURRENCY_PERCENTAGE [2] = float.Parse (sGatchaRewards[17]);

		_rarityPayout = new Dictionary<Rarity, int>();
		
		_rarityPayout[Rarity.COMMON] = COMMON_PAYOUT;			
		_rarityPayout[Rarity.SPECIAL] = SPECIAL_PAYOUT;
        _rarityPayout[Rarity.RARE] = RARE_PAYOUT;
		_rarityPayout[Rarity.LEGENDARY] = LEGENDARY_PAYOUT;
		
		_mysteryBox = MysteryBox.Load();
	}

	
	public int TotalTokens()
	{
		int total = 0;
		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		total += inventory.GetItemCount(TileId.Token);
		total += inventory.GetItemCount(TileId.Token_Reward);
		total += inventory.GetItemCount(TileId.Token_Purchase);
		total += inventory.GetItemCount(TileId.Token_Event);
		return total;
	}
	
	
	/// <summary>
	/// Tokens are spent in the order event, purchase, reward; plain Token is returned whatever its
	/// count.
	/// </summary>
	public TileId TokenToConsume()
	{
		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		if (inventory.GetItemCount(TileId.Token_Event)>0)
		{
			return TileId.Token_Event;
		}
		else if (inventory.GetItemCount(TileId.Token_Purchase)>0)
		{
			return TileId.Token_Purchase;
		}
		else if (inventory.GetItemCount(TileId.Token_Reward)>0)			
		{
			return TileId.Token_Reward;
		}
		else
		{
			Debug.Log(TileId.Token + "Gacha");
			return TileId.Token;
		}
	}
	
	
	public Rarity DetermineRarity(TileId boxType)
	{
		Debug.Log(boxType);
		int level = (boxType == TileId.Token_Purchase) ? 2 : (boxType == TileId.Token_Reward) ? 1 : 0;		// 0,1,2

		// Cumulative check against the level's column; with level 0 defaults, a roll of 70 passes
		// common at 62 and falls within 85, so it gives SPECIAL. Any roll above common plus
		// special plus rare gives LEGENDARY.
		float total = UnityEngine.Random.Range(0f, 100f);
		float sum = COMMON_PERCENTAGE[level];
		Debug.Log(total+"1111eee"+level +"level"+sum);
		
		if (total <= sum)
		{
			return Rarity.COMMON;
		}
		sum += SPECIAL_PERCENTAGE[level];
		if (total <= sum)
		{
			return Rarity.SPECIAL;
		}
		sum += RARE_PERCENTAGE[level];
		if (total <= sum)
		{
			return Rarity.RARE;
		}
		sum += LEGENDARY_PERCENTAGE[level];
			return Rarity.LEGENDARY;
	}


	
	/// <summary>
	/// Sums the draws left on each non-power-up, non-dev-only entry, as totalAvailable minus
	/// collected; entries already at their cap add nothing.
	/// </summary>
	public int CharmInventoryAvailable()
	{
		int charmInventoryAvailable = 0;
		for (int i=0; i<_mysteryBox.charms.Length; ++i)
		{
			MysteryBox.CharmInfo charm = _mysteryBox.charms[i];

			if (MysteryBox.IsDevOnly((int)charm.type))
			{
				continue;
			}
			
			if ((charm.type & MysteryBox.BoxAttribute.POWERUP) == 0 && charm.totalAvailable > this.GetCharmsCollected(charm.ID))
			{
				charmInventoryAvailable+= charm.totalAvailable - this.GetCharmsCollected(charm.ID);
			}
		}
		return charmInventoryAvailable;
	}
	
	
	public void OpenBox(TileId boxType, System.Action<MysteryBox.CharmInfo[]> callback)
	{
		int premiumRewarded = 0;
		
		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		
		try
		{
			Rarity rarity = DetermineRarity(boxType);
			Debug.Log("rarity"+rarity);

			int numPrizes = _rarityPayout[rarity];
			Debug.Log("numPrizes"+numPrizes);

			MysteryBox.CharmInfo[] prizes = new MysteryBox.CharmInfo[numPrizes];
			for (int i=0; i<numPrizes; ++i)
			{
				prizes[i] = DeterminePrize(rarity, boxType);


				Debug.Log(rarity + ":::" + boxType);
				// The flags are tested in the order CHARM, POWERUP, CURRENCY, so an entry carrying
				// several is handled only by the first that matches.
				if ((prizes[i].type & MysteryBox.BoxAttribute.CHARM) != 0)
				{
					CollectCharm(prizes[i].ID);
				}
				else if ((prizes[i].type & MysteryBox.BoxAttribute.POWERUP) != 0)
				{
					// Enum.Parse throws when reward names no TileId, which sends control to the
					// catch block.
					TileId item = (TileId)Enum.Parse(typeof(TileId), prizes[i].reward);
					inventory.AddItem(item, 1);
					if (prizes[i].reward == "PhysicalCoupon")
					{
						PlayerPrefs.SetInt("_PhysicalCoupon", PlayerPrefs.GetInt("_PhysicalCoupon")+1);
					}
				}
				else if ((prizes[i].type & MysteryBox.BoxAttribute.CURRENCY) != 0)
				{
					TileId item = (TileId)Enum.Parse(typeof(TileId), prizes[i].reward);
					if (prizes[i].reward == "PhysicalCoupon")
					{
						PlayerPrefs.SetInt("_PhysicalCoupon", PlayerPrefs.GetInt("_PhysicalCoupon")+1);
					}
					inventory.AddItem(item, 1);
					premiumRewarded+=1;
				}
			}
			callback.Invoke(prizes);
		}
		catch
		{
			// Any exception in the draw, including a null prize from DeterminePrize, replaces the
			// result with one Premium prize. Items granted earlier in the loop stay granted.
			MysteryBox.CharmInfo[] prizes = new MysteryBox.CharmInfo[1];
			MysteryBox.CharmInfo premium = new MysteryBox.CharmInfo();
			premium.ID = "Premium";
            premium.iconname = "icn_goldbar";
			premium.filename = "goldbar";
			premium.weight = 20;
			premium.totalAvailable = 1000;
			premium.type = MysteryBox.BoxAttribute.CHARM;
			premium.displayName = "STR_PREMIUM_CURRENCY";
			premium.reward = "Premium";
			prizes[0] = premium;
			
			inventory.AddItem(TileId.Premium, 1);
			PlayerPrefs.SetInt("_Premium", PlayerPrefs.GetInt("_Premium")+1);
			callback.Invoke(prizes);
		}
	}
	
	
	private MysteryBox.CharmInfo DeterminePrize(Rarity rarity, TileId boxType)
	{
		int level = (boxType == TileId.Token_Purchase) ? 2 : (boxType == TileId.Token_Reward) ? 1 : 0;
		
		// Integer Range excludes its upper bound, so the roll is 1 to 99. With level 0 defaults,
		// 1–13 forces a power-up, 14–35 forces currency, and anything higher draws from charms.
		int powerup = UnityEngine.Random.Range(1, 100);
		bool forcePowerup = false;
		bool forceCurrency = false;
		if (powerup <= POWERUP_PERCENTAGE[level])
		{
			forcePowerup = true;
		}
		else if (powerup <= POWERUP_PERCENTAGE[level] + CURRENCY_PERCENTAGE[level])
		{
			forceCurrency = true;
		}
		
		// With no limited charm left to draw, the charm pool would be empty, so the draw falls
		// back to power-ups.
		if (!forcePowerup && !forceCurrency && 0 >= this.CharmInventoryAvailable())
		{
			forcePowerup = true;
		}
		
		// The first pass sizes the pool and the second fills it. Both must use the same filters,
		// or the fill runs past the array or leaves zero entries that point at charm 0.
		int totalWeight = 0;
		for (int i=0; i<_mysteryBox.charms.Length; ++i)
		{
			MysteryBox.CharmInfo charm = _mysteryBox.charms[i];
			
			if (MysteryBox.IsDevOnly((int)charm.type))
			{
				continue;
			}
			
			if ((forcePowerup && (charm.type & MysteryBox.BoxAttribute.POWERUP) <= 0)
			    || (forceCurrency && (charm.type & MysteryBox.BoxAttribute.CURRENCY) <= 0)
			    || (!forcePowerup && !forceCurrency && (_mysteryBox.charms[i].type & MysteryBox.BoxAttribute.CHARM) <= 0))
			{
				continue;
			}
			// An entry stays eligible while its collected count is below totalAvailable, or at any
			// count when it has NOLIMIT.
			if (this.GetCharmsCollected(charm.ID) < charm.totalAvailable || (charm.type & MysteryBox.BoxAttribute.NOLIMIT) != 0)
			{
				totalWeight += charm.weight;
			}
		}
		
		int[] charmNumbers = new int[totalWeight];
		int index = 0;
		for (int i=0; i<_mysteryBox.charms.Length; ++i)
		{
			if (MysteryBox.IsDevOnly((int)_mysteryBox.charms[i].type))
			{
				continue;
			}
			
			if ((forcePowerup && (_mysteryBox.charms[i].type & MysteryBox.BoxAttribute.POWERUP) <= 0)
			    || (forceCurrency && (_mysteryBox.charms[i].type & MysteryBox.BoxAttribute.CURRENCY) <= 0)
			    || (!forcePowerup && !forceCurrency && (_mysteryBox.charms[i].type & MysteryBox.BoxAttribute.CHARM) <= 0))
			{
				continue;
			}
			if (this.GetCharmsCollected(_mysteryBox.charms[i].ID) < _mysteryBox.charms[i].totalAvailable || (_mysteryBox.charms[i].type & MysteryBox.BoxAttribute.NOLIMIT) != 0)
			{
				for (int j=0; j<_mysteryBox.charms[i].weight; ++j)
				{
					// Each eligible index is repeated weight times; weights 3 and 1 give
					// [a,a,a,b], a 75%/25% pick.
					charmNumbers[index] = i;
					index++;
				}
			}
		}
		
		if (charmNumbers.Length > 0)
		{
			int prizeIndex = UnityEngine.Random.Range(0, charmNumbers.Length);
			return _mysteryBox.charms[charmNumbers[prizeIndex]];
		}
		else
		{
			// An empty pool returns null; OpenBox's flag test on it throws and lands in the catch
			// fallback.
			return null;
		}
	}
	
	
	public void CollectCharm(string charmName)
	{
		int numCollected = this.GetCharmsCollected(charmName);
		this.SetCharmsCollected(charmName, numCollected+1);
	}
	
	
	/// <summary>
	/// Saved right away, so counts persist even if the game exits before PlayerPrefs would
	/// otherwise be written.
	/// </summary>
	public void SetCharmsCollected(string charmName, int numCollected)
	{
		PlayerPrefs.SetInt(charmName, numCollected);
		PlayerPrefs.Save();
	}
	
	
	public int GetCharmsCollected(string charmName)
	{
		int numCollected = 0;
		if (PlayerPrefs.HasKey (charmName))
		{
			numCollected = PlayerPrefs.GetInt (charmName);
		}
		return numCollected;
	}
	
	
	/// <summary>
	/// Raising the count to totalAvailable takes a limited entry out of future draws and makes
	/// IsRewardUnlocked report it as unlocked.
	/// </summary>
	public void CompleteCollection(string charmName)
	{
		MysteryBox.CharmInfo info = this.GetInfo(charmName);
		if (info != null)
		{
			this.SetCharmsCollected(charmName, info.totalAvailable);

			if ((info.type & MysteryBox.BoxAttribute.UNLOCKCAVE) != 0)
			{
				WorldsInfo.Unlock(info.reward);
			}
		}
		else
		{
			DebugInfo.Log("Unable to retrieve collection info for "+charmName);
		}
	}

	#region API Methods

	/// <summary>
	/// Linear search by ID; the first match wins, and null is returned when none matches.
	/// </summary>
	public MysteryBox.CharmInfo GetInfo(String charmId)
	{
		for (int i = 0; i < this._mysteryBox.charms.Length; ++i)
		{
			MysteryBox.CharmInfo charm = this._mysteryBox.charms[i];
			
			if (charmId == charm.ID)
				return charm;
		}
		
		return null;
	}

	/// <summary>
	/// Matches on the reward field, not on ID.
	/// </summary>
	public bool IsReward(string rewardID)
	{
		for (int i = 0; i < this._mysteryBox.charms.Length; ++i)
		{
			MysteryBox.CharmInfo charm = this._mysteryBox.charms[i];
			
			if (rewardID == charm.reward)
				return true;
		}

		return false;
	}

	public MysteryBox.CharmInfo GetInfoForReward(string rewardID)
	{
		for (int i = 0; i < this._mysteryBox.charms.Length; ++i)
		{
            MysteryBox.CharmInfo charm = this._mysteryBox.charms[i];

			if (rewardID == charm.reward)
				return charm;
		}

		return null;
	}

	/// <summary>
	/// Expects rewardID to match some entry's reward; the name source is chosen by flag in the
	/// order skin, cave, bundle.
	/// </summary>
	public string GetRewardName(string rewardID)
	{
		MysteryBox.CharmInfo charmInfo = this.GetInfoForReward(rewardID);

        if ((charmInfo.type & MysteryBox.BoxAttribute.UNLOCKSKIN) != 0)
		{
			Character.CharacterInfo info = CharacterManager.GetInstance().GetInfo(rewardID);

            Debug.Log(info.displayName);

            return info.displayName;
        }
        else if ((charmInfo.type & MysteryBox.BoxAttribute.UNLOCKCAVE) != 0)
        {
            WorldsInfo worldsInfo = WorldsInfo.Load();
            for (int i = 0; i < worldsInfo.caves.Length; ++i)
            {
                if (worldsInfo.caves[i].name == rewardID)
                {
                    return worldsInfo.caves[i].displayName;
                }
            }

            return "UNKNOWN";
        }
        else if ((charmInfo.type & MysteryBox.BoxAttribute.UNLOCKBUNDLE) != 0)
		{
			BundlesInfo.BundleInfo info = BundlesInfo.Load().GetBundle(rewardID);

			if (info != null)
			{
				return info.displayName;
			}

			return "UNKNOWN";
        }

        return "UNKNOWN";
	}

	/// <summary>
	/// An id that is no entry's reward counts as unlocked, with an empty file and zero counts. A
	/// known reward is unlocked when its charm's collected count reaches totalAvailable, or when
	/// totalAvailable is zero.
	/// </summary>
	public bool IsRewardUnlocked(string id, out string file, out int required, out int collected)
	{
		if (this.IsReward(id))
		{		
			MysteryBox.CharmInfo info = this.GetInfoForReward(id);

			file = info.iconname;
			collected = this.GetCharmsCollected(info.ID);
			required = info.totalAvailable;
			
			return (required == 0 || collected >= required);
		}

		file = String.Empty;
		required = 0;
		collected = 0;

		return true;
	}

	public MysteryBox.CharmInfo[] GetCharms()
	{
		// Returns the loaded array itself, so changes made by callers alter later draws.
		return this._mysteryBox.charms;
	}

	#endregion 
}
