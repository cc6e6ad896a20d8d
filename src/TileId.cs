/// <summary>
/// Tile and item identifiers in gapped ranges: terrain from 0, boulders from 10, diamonds from 15,
/// teleports, tokens and pickups from 25, FireFly onward from 40, and StopTime onward from 71.
/// Unassigned members take the previous value plus one, so Slant is 7 and Premium_1 is 82.
/// </summary>
public enum TileId
{
	Player = 0,
	Empty,
	Dirt,
	Wall,
	Wall_Destruct,	
	End,
	EndClosed,
	Slant,

	Boulder = 10,
	BoulderUnpushable,

	Diamond_Blue = 15,
	Diamond_Yellow,
	Diamond_Green,
	Diamond_Red,
		
	Teleport_Blue = 25,
	
	Token,
	
	DynamiteStick,
	
	MagicWall,
	
	Teleport_Red,
	
	Token_Reward,
	Token_Purchase,
	Token_Event,
	
	
	FireFly = 40,
	OniDemonVertical,
	ButterFly,
	JadeDragon,
	JadeDragonBody,
	OniDemon,
	Sumo,
	Amoeba,
	AmoebaBody,
	Miasma,
	AmoebaGlop,
	Bat,
	Ghost,
	GhostSpawn,
	
	
	StopTime = 71,
	Score2x,
	Dynamite,
	FreeFloat,
	TutorialTrigger,
	
	Premium,
	Energy,
	Life,
	Stamina,
	PhysicalCoupon,
	DownTime,
	Premium_1,
}
