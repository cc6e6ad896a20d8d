/// <summary>
/// World panel that takes cave data and star counts, links to its parent screen, and can be
/// unlocked.
/// </summary>
public interface IWorldPanel {
	void ActionSelectWorld();

	void Unlock();

	void SetParent(ScreenWorldSelect parent);

	void SetWorld(CaveInfo info, bool locked, bool lastLocked, bool purchased, int starsWon, int starsTotal);
}
