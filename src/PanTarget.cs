/// <summary>
/// Named pan targets: three screens, the player, or free floating.
/// </summary>
public enum PanTarget
{
	TitleScreen,
	WorldSelect,
	LevelSelect,
	Player,
	FreeFloat
}
