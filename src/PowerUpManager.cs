/*
 * Owns one definition per powerup and drives its lifetime. Use starts a definition, raises
 * PowerupTriggerEvent and plays a trigger sound. Update ends each started definition once
 * Time.time passes its start plus duration, and otherwise updates it. Availability is a cached
 * persisted flag per type, which IsAvailable widens with stored unlock flags, the level flow and
 * the UI state. Start must run first, because Use, Clean and IsActive read _definitions without a
 * null check.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class PowerUpManager : MonoBehaviour
{
	public delegate void PowerupTriggerListener(TileId powerupType);

	/// <summary>
	/// Static, so Clean and OnDestroy setting it to null drops every subscriber.
	/// </summary>
	public static event PowerupTriggerListener PowerupTriggerEvent;

	private PowerupDef[] _definitions;
    /// <summary>
    /// Holds only the four keys added in Start; IsAvailable with any other TileId throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<TileId, bool> _available = new Dictionary<TileId, bool>();

	//
	// Unity class method override: Initialization
	//
	void Start()
	{
		// Add powerup definitions
		_definitions = new PowerupDef[4];
		_definitions[0] = new Dynamite();
		_definitions[1] = new FreezeTime();	
		_definitions[2] = new Score2x();
		// Spyglass registers as TileId.FreeFloat, which is why the availability keys use
		// FreeFloat.
		_definitions[3] = new Spyglass();

        _available = new Dictionary<TileId, bool>();
        _available.Add(TileId.Dynamite, CheckAvailable(TileId.Dynamite));
        _available.Add(TileId.StopTime, CheckAvailable(TileId.StopTime));
        _available.Add(TileId.Score2x, CheckAvailable(TileId.Score2x));
        _available.Add(TileId.FreeFloat, CheckAvailable(TileId.FreeFloat));
		// Ends every definition once so each starts from a known state. FreezeTime and Score2x
		// skip their cleanup because they never started.
		Clean(true);
	}

	private void OnDestroy()
	{
		for (int i = 0; i < _definitions.Length; ++i)
		{
			_definitions[i] = null;
		}
		_definitions = null;
		PowerupTriggerEvent = null;
	}

	void Update()
	{
		// The null check stops the loop once OnDestroy has cleared _definitions.
		for (int i = 0; _definitions!=null && i < _definitions.Length; ++i)
		{
			PowerupDef definition = _definitions[i];

			if(definition.isStarted)
			{
				// Check if the powerup already timed out and needs to end
				if(Time.time > definition.TimeFirstRun + definition.duration)
				{
					definition.EndPowerUp();	// Call the powerup-specific method to end the effect
				}
				else
				{
					definition.UpdatePowerUp();	// Call the powerup-specific method to update the effect
				}
			}
		}
	}

    //
    // Public class method definitions
    //
    public void Collect(GameObject receiver, TilePowerup powerup) {    	
    	Use(powerup.tileType);
    }
    
    public bool Use(TileId powerupType) {
    	bool used = false;

		// Find the definition
		for(int i = 0; i < _definitions.Length; ++i)
		{
			if (_definitions[i].PowerUpType == powerupType)
			{ 
				PowerupDef def = _definitions[i];

                // Several dynamite powerups may be active at the same time
				if (def.isStarted == false || powerupType == TileId.Dynamite)
				{
                    used = true;

					def.StartPowerUp();	// Call the powerup-specific method to start the effect
					if (PowerupTriggerEvent != null)
					{
						PowerupTriggerEvent(powerupType);	// Broadcast that the powerup triggered
					}
					
					SoundManager.PlaySfx("DE_Default/SFX/BDAud_PowerUpTrigger",0.7f);
				}

				// Only the first definition of the type is considered; with no match, Use returns
				// false.
				break;
			}
		}

		return used;
    }

	public void Clean(bool cleanAll)
	{
		for(int i = 0; i < _definitions.Length; ++i)
		{
			_definitions[i].EndPowerUp();	// Call the powerup-specific method to end the effect
		}

		PowerupTriggerEvent = null;
	}

    public bool IsActive(TileId powerupType) {
    	bool isActive = false;

		for(int i = 0; i < _definitions.Length; ++i)
		{
			if (_definitions[i].PowerUpType == powerupType)
			{
				isActive = _definitions[i].isStarted;

				break;
			}
		}

    	return isActive;
    }

    public bool IsAvailable(TileId powerupType) {
        bool isAvailable = false;

        // Empty only before Start fills it, and then every type reads as unavailable.
        if (0 < _available.Count)
        {
            isAvailable = _available[powerupType];

            if (powerupType == TileId.Dynamite)
            {
                // A nonzero stored flag for the type makes it available, whatever the cached value
                // says.
                if (PlayerPrefs.GetInt("pumd", 0) != 0)
                {
                    isAvailable = true;
                }
            }
            else if(powerupType == TileId.FreeFloat)
            {
                if (PlayerPrefs.GetInt("pump", 0) != 0)
                {
                    isAvailable = true;
                }
            }
            else if(powerupType == TileId.Score2x)
            {
                if (PlayerPrefs.GetInt("pums", 0) != 0)
                {
                    isAvailable = true;
                }
            }
            else if(powerupType == TileId.StopTime)
            {
                if (PlayerPrefs.GetInt("pumf", 0) != 0)
                {
                    isAvailable = true;
                }
            }

            // Outside the Tutorial flow, every type is available on the level select, loading,
            // game and pause screens.
            if (Controller.GetInstance().GetLevelFlow() != null)
            {
                if ("Tutorial" != Controller.GetInstance().GetLevelFlow().name)
                {
                    var currentState = UIController.GetInstance().GetCurrentScreenState();
                    if (currentState == UIController.State.InLevelSelect ||
                        currentState == UIController.State.InLoadingGame ||
                        currentState == UIController.State.InGame ||
                        currentState == UIController.State.InPause)
                    {
                        isAvailable = true;
                    }
                }
                else
                {
                    // In Tutorial, each type unlocks above a level: dynamite above 3, FreeFloat
                    // above 5, Score2x above 8, StopTime above 10. Level 4 unlocks only dynamite.
                    // Passing a threshold also resets that type's stored flag to 0.
                    if (powerupType == TileId.Dynamite)
                    {
                        if (3 < Controller.GetInstance().GetLevel())
                        {
                            isAvailable = true;
                            PlayerPrefs.SetInt("pumd", 0);
                        }
                    }
                    else if (powerupType == TileId.FreeFloat)
                    {
                        if (5 < Controller.GetInstance().GetLevel())
                        {
                            isAvailable = true;
                            PlayerPrefs.SetInt("pump", 0);
                        }
                    }
                    else if (powerupType == TileId.Score2x)
                    {
                        if (8 < Controller.GetInstance().GetLevel())
                        {
                            isAvailable = true;
                            PlayerPrefs.SetInt("pums", 0);
                        }
                    }
                    else if (powerupType == TileId.StopTime)
                    {
                        if (10 < Controller.GetInstance().GetLevel())
                        {
                            isAvailable = true;
                            PlayerPrefs.SetInt("pumf", 0);
                        }
                    }
                }
            }
            
        }

        return isAvailable;
    }

    public bool CheckAvailable(TileId powerupType)
    {
        bool available = false;

        // The key is the enum name plus ".available", e.g. "Dynamite.available". A stored 1 or
        // more counts as available; a missing key does not.
        string key = powerupType.ToString() + ".available";
        if (PlayerPrefs.HasKey(key))
        {
            available = (1 <= PlayerPrefs.GetInt(key));
        }
        else
        {
            available = false;
        }

        // In the EventDungeon flow, the screen states below turn availability on.
        if (Controller.GetInstance().GetLevelFlow() != null && "EventDungeon" == Controller.GetInstance().GetLevelFlow().name)
        {
            var currentState = UIController.GetInstance().GetCurrentScreenState();
            if (currentState == UIController.State.InLevelSelect ||
                currentState == UIController.State.InLoadingGame ||
                currentState == UIController.State.InGame ||
                currentState == UIController.State.InPause)
            {
                available = true;
            }
        }

        return available;
    }

    public void MakeAvailable(TileId powerupType)
    {
        // Acts only when IsAvailable is false, so a type already unlocked by any rule keeps its
        // inventory untouched.
        if (!IsAvailable(powerupType)){
	        string key = powerupType.ToString() + ".available";
	        PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();

            Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();

            // count becomes the larger of the configured starting amount and the amount held; for
            // example, a start of 3 with 5 held gives 5.
            int count = 0;
            if (powerupType == TileId.Dynamite)
            {
                count = scVars.init_dynamite;
                if(count < inventory.GetItemCount(TileId.Dynamite))
                    count = inventory.GetItemCount(TileId.Dynamite);
            }
            else if (powerupType == TileId.Score2x)
            {
                count = scVars.init_score;
                if(count < inventory.GetItemCount(TileId.Score2x))
                    count = inventory.GetItemCount(TileId.Score2x);
            }
            else if (powerupType == TileId.StopTime)
            {
                count = scVars.init_freeze;
                if(count < inventory.GetItemCount(TileId.StopTime))
                    count = inventory.GetItemCount(TileId.StopTime);
            }
            else if (powerupType == TileId.FreeFloat)
            {
                count = scVars.init_spyglass;
                if(count < inventory.GetItemCount(TileId.FreeFloat))
                    count = inventory.GetItemCount(TileId.FreeFloat);
            }
            
            
            // count already includes the amount held, so the stack is consumed before count is
            // added back.
            inventory.ConsumeItem(powerupType,9999);
            inventory.AddItem(powerupType, count);
            _available[powerupType] = true;
        }
    }

    public void ClearAllAvailable()
    {
        // Clears only the cached flags. The persisted keys remain, and IsAvailable's overrides can
        // still return true.
        _available[TileId.Dynamite] = false;
        _available[TileId.StopTime] = false;
        _available[TileId.Score2x] = false;
        _available[TileId.FreeFloat] = false;
    }
}
