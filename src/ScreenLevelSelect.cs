using UnityEngine;
using System.Collections;

/// <summary>
/// Lists the levels of the current cave; choosing one loads it and opens the game screen with
/// the intro overlay.
/// </summary>
public class ScreenLevelSelect : ScreenBase, IScreenLevelSelect
{
	public static bool isTeachThree;
	public static bool isTeachFour;

	public UILabel lbCave;
	public UIGrid Grid;
	public GameObject ButtonPrefab;

	void Start()
	{
		InputCtrl.backPressedEvent += ActionBack;
		LevelFlow flow = GetController().GetLevelFlow();
		if (flow == null) {
			return;
		}
		CaveInfo cave = WorldsInfo.Load().GetCaveInfo(flow.name);
		lbCave.text = cave != null ? Localization.Get(cave.displayName) : flow.name;
		for (int i = 0; i < flow.GetNumLevels(); i++) {
			GameObject go = NGUITools.AddChild(Grid.gameObject, ButtonPrefab);
			go.name = "Level" + (i + 1);
			go.GetComponent<LevelButton>().SetLevel(this, i, flow.GetNumStars(i));
		}
		Grid.Reposition();
	}

	void ActionBack()
	{
		MoveBackward();
	}

	private void OnDestroy()
	{
		InputCtrl.backPressedEvent -= ActionBack;
	}

	public void ActionLevelSelect(int level)
	{
		GetController().SetLevel(level);
		// This screen goes away with the move to the game screen, so the loading runs on the UI controller.
		UIController.GetInstance().StartCoroutine(StartLevel());
	}

	private static IEnumerator StartLevel()
	{
		while (TileTypes.asyncLoadInProgress) {
			yield return null;
		}
		Controller controller = Controller.GetInstance();
		controller.LoadCurrentLevel();
		UIController ui = UIController.GetInstance();
		ui.MoveForward("game");
		GameController game = controller.GetGameController();
		game.SetHUD(ui.CurrentScreen);
		game.enabled = true;
		game.ReadyToStart();
		controller.PauseTime();
		ui.LoadIntroOverlay();
	}
}
