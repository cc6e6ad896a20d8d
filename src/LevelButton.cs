using UnityEngine;

/// <summary>
/// One level of the level select: its number and saved stars; a tap starts it.
/// </summary>
public sealed class LevelButton : MonoBehaviour
{
	public UILabel lbNumber;
	public GameObject[] goStars;

	private IScreenLevelSelect _screen;
	private int _level;

	public void SetLevel(IScreenLevelSelect screen, int level, int stars)
	{
		_screen = screen;
		_level = level;
		lbNumber.text = (level + 1).ToString();
		for (int i = 0; i < goStars.Length; i++) {
			goStars[i].SetActive(i < stars);
		}
	}

	void OnClick()
	{
		_screen.ActionLevelSelect(_level);
	}
}
