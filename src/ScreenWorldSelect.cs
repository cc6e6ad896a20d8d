using UnityEngine;

/// <summary>
/// Lists the caves that are not dev-only, one panel each, with the top bar above them; choosing
/// an open cave sets its level flow and opens the level select.
/// </summary>
public class ScreenWorldSelect : ScreenBase
{
	// The art set every cave's tiles and background are loaded from.
	public const string World = "DE_Default";

	public UIGrid Grid;
	public GameObject PanelPrefab;

	void Start()
	{
		WorldsInfo worlds = WorldsInfo.Load();
		bool lastLocked = false;
		for (int i = 0; i < worlds.caves.Length; i++) {
			CaveInfo cave = worlds.caves[i];
			if (CaveInfo.IsDevOnly(cave.type)) {
				continue;
			}
			LevelFlow flow = LevelFlow.Load(cave.name);
			int stars = 0;
			for (int level = 0; level < flow.GetNumLevels(); level++) {
				stars += flow.GetNumStars(level);
			}
			bool locked = worlds.IsLocked(cave.name);
			GameObject go = NGUITools.AddChild(Grid.gameObject, PanelPrefab);
			go.name = cave.name;
			IWorldPanel panel = go.GetComponent<WorldPanel>();
			panel.SetParent(this);
			panel.SetWorld(cave, locked, lastLocked, WorldsInfo.IsPurchased(cave.name), stars, flow.GetNumLevels() * 3);
			lastLocked = locked;
		}
		Grid.Reposition();
	}

	public void SelectWorld(CaveInfo cave)
	{
		GetController().SetLevelFlow(cave.name, World);
		MoveForward("level");
	}

	void ActionHero()
	{
		MoveForward("character");
	}

	void ActionStore()
	{
		MoveForward("store");
	}
}
