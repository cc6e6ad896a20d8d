using UnityEngine;

/// <summary>
/// The results screen after a completed level: score, stars, high score and any newly unlocked
/// world; next level, replay, or back to the level select.
/// </summary>
public class ScreenResults : ScreenBase
{
	public static bool isTeachStep;

	public UILabel Score;
	public UILabel HighScore;
	public UILabel NewWorld;
	public GameObject[] Stars;
	public GameObject NextButton;
	public GameObject ReplayButton;
	public GameObject BackButton;

	void Start()
	{
		GameController game = GetController().GetGameController();
		Score.text = game.GetScore().ToString();
		HighScore.text = Localization.Get("STR_MISC_INTRO_HIGHSCORE") + " " + game.GetHighScore();
		for (int i = 0; i < Stars.Length; i++) {
			Stars[i].SetActive(i < game.GetStars());
		}
		string world = game.NewWorldUnlocked();
		NewWorld.gameObject.SetActive(world != null);
		if (world != null) {
			NewWorld.text = string.Format(Localization.Get("STR_RESULTS_NEW_WORLD"), Localization.Get(world));
		}
		NextButton.SetActive(!GetController().IsLastLevel());
		UIEventListener.Get(NextButton).onClick = delegate(GameObject go) { Play(GetController().GetLevel() + 1); };
		UIEventListener.Get(ReplayButton).onClick = delegate(GameObject go) { Play(GetController().GetLevel()); };
		UIEventListener.Get(BackButton).onClick = delegate(GameObject go) { ActionBack(); };
		InputCtrl.backPressedEvent += ActionBack;
	}

	void OnDestroy()
	{
		InputCtrl.backPressedEvent -= ActionBack;
	}

	// Leaves the level for the level select and chooses the level there.
	private void Play(int level)
	{
		MoveForward("level");
		IScreenLevelSelect select = UIController.GetInstance().CurrentScreen.GetComponent<IScreenLevelSelect>();
		if (select != null) {
			select.ActionLevelSelect(level);
		}
	}

	public void ActionBack()
	{
		MoveForward("level");
	}
}
