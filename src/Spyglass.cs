/*
 * A 0.1 second powerup registered as FreeFloat. On start it moves the UI to the "freefloat" screen
 * and adds 15 to the player's time. If a fisheye exists, it enables it at zero strength with a
 * view size of 9. While running, the fisheye rises to 0.4, falls back to 0.25 and then holds, as
 * the view size grows toward 12. Ending disables the fisheye and resets the view size to 9.
 */
using UnityEngine;

public sealed class Spyglass : PowerupDef 
{
	private const float _fisheyePower = 0.25f;
	private const float _fisheyeTransitionSpeed = 1f;
	private const float _fisheyeMaxPower = 0.4f;

	/// <summary>
	/// 0 means ramping up, 1 easing down, 2 holding.
	/// </summary>
	private int _fisheyeStage = 0;	
	private const float _minViewsizeY = 9;
	private const float _maxViewsizeY = 12f;
	
	//
	// Public member methods
	//
	public Spyglass()
	{	
		_duration = 0.1f;
	
		PowerUpType = TileId.FreeFloat;
	}
	
	//
	// Protected member methods
	//
	protected override void OnPowerUpStart()
	{
		UIController.GetInstance().MoveForward("freefloat");
		
		/* Fisheye */
		Fisheye fisheye	= UIController.GetInstance().GetFisheye();
		CameraController cameraController = UIController.GetInstance().GetCameraController();
		
		if(fisheye != null)
		{
			fisheye.enabled = true;
			fisheye.strengthX = 0;
			fisheye.strengthY = 0;
			
			_fisheyeStage = 0;
			cameraController.viewsizeY = _minViewsizeY;
		}
        GameController.GetInstance().AddPlayerTime(15);
        Debug.Log("add======sometime====");
	}

	protected override void OnPowerUpUpdate() 
 	{
		if(Camera.main != null)
		{
			/* Fisheye */			
			Fisheye fisheye = UIController.GetInstance().GetFisheye();
			CameraController cameraController = UIController.GetInstance().GetCameraController();
			
			if(fisheye != null)
			{				
				if(_fisheyeStage == 0)
				{
					if(fisheye.strengthX < _fisheyeMaxPower)
					{
						// Strength changes by _fisheyeTransitionSpeed per second of
						// RealTime.deltaTime, so reaching 0.4 from zero takes about 0.4 s of that
						// time.
						float power = _fisheyeTransitionSpeed * RealTime.deltaTime;
						fisheye.strengthX += power;
						fisheye.strengthY += power;
					}
					else
					{
						_fisheyeStage = 1;
					}
				}
				else if(_fisheyeStage == 1)
				{
					if(fisheye.strengthX > _fisheyePower)
					{					
						float power = _fisheyeTransitionSpeed * RealTime.deltaTime;
						fisheye.strengthX -= power;
						fisheye.strengthY -= power;
					}
					else
					{
						_fisheyeStage = 2;
					}
				}
				

				// Adjust camera viewsize to keep up with flowy logic
				cameraController.viewsizeY += 3f * (_fisheyeTransitionSpeed * RealTime.deltaTime);
						
				if(cameraController.viewsizeY > _maxViewsizeY)
				{
					cameraController.viewsizeY = _maxViewsizeY;
				}
			}
		}
	}

	protected override void OnPowerUpEnd() 
	{
		if(Camera.main != null && null != UIController.GetInstance())
		{
			/* Fisheye */			
			Fisheye fisheye = UIController.GetInstance().GetFisheye();
			CameraController cameraController = UIController.GetInstance().GetCameraController();
					
			if(fisheye != null)
			{			
				fisheye.enabled = false;
				
				cameraController.viewsizeY = 9;
			}
		}
	}
}
