/// <summary>
/// Receives a cave's lock state, unlock charm, required and collected counts, and its panel.
/// </summary>
public interface IWorldInfo
{
	void SetWorld(CaveInfo info, bool locked, bool lastLocked, string charmToUnlock, int required, int collected, IWorldPanel target);
}
