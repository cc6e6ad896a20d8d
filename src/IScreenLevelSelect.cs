/// <summary>
/// Contract for a screen that acts when a level number is selected.
/// </summary>
public interface IScreenLevelSelect
{
	void ActionLevelSelect(int level);
}
