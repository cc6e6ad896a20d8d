/*
 * Drops a dynamite stick at the player's next grid position and lights its fuse. The 0.1 second
 * duration lets the manager end it almost at once, and ending does nothing.
 */
using UnityEngine;

public sealed class Dynamite : PowerupDef
{
	//
	// Public member methods
	//
	public Dynamite()
	{	
		_duration = 0.1f;
	
		PowerUpType = TileId.Dynamite;
	}

	//
	// Protected member methods
	//
	protected override void OnPowerUpStart()
	{
		TilePlayer player = GameController.GetInstance().PlayerCharacter;
		
		TileDynamiteStick dynamiteStick = GameController.GetInstance().InsertTile(player.tileGridPositionNext, TileId.DynamiteStick, TileDirection._urdl) as TileDynamiteStick;
		dynamiteStick.LightFuse();
	}
    
    protected override void OnPowerUpEnd() 
    {
    }
}
