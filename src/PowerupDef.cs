/*
 * Base class for timed powerups. StartPowerUp stamps TimeFirstRun with Time.time, runs the
 * subclass start hook and then marks the powerup started. EndPowerUp runs the end hook and clears
 * the flag. Subclasses set _duration, and PowerUpManager reads it to decide when to end the
 * powerup.
 */
using UnityEngine;

public class PowerupDef 
{
	public TileId PowerUpType = 0;
	public float TimeFirstRun = 0;
	public float TimeLastRun = 0;

	protected float _duration = 1f;
	public float duration
	{
		get { return _duration; }
	}
	
	private bool _isStarted = false;
	public bool isStarted { get { return _isStarted; } }

	//
	// Public member methods
	//
	public PowerupDef()
	{	
		TimeFirstRun = -1;
		
		_isStarted = false;
	}

	//
	// Protected member methods
	//
    protected void SetStartupTime()
	{
        TimeFirstRun = Time.time;
		TimeLastRun = Time.time;
	}

	protected virtual void OnPowerUpStart() 
	{
	}

	protected virtual void OnPowerUpUpdate() 
 	{
	}

	protected virtual void OnPowerUpEnd() 
	{
	}
    
    //
    // Public member methods
    //
	public void StartPowerUp()
	{	
		SetStartupTime();

		OnPowerUpStart();

		_isStarted = true;
	}

	public void UpdatePowerUp()
	{
		OnPowerUpUpdate();
	}

	public void EndPowerUp()
	{
		OnPowerUpEnd();

		_isStarted = false;
	}
}
