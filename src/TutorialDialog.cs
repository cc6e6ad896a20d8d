using UnityEngine;

/// <summary>
/// A tutorial dialog (UIController.LoadTutorial): its button or the OK key dismisses it.
/// </summary>
public class TutorialDialog : MonoBehaviour
{
	void Update()
	{
		if (InputCtrl.GetButtonDown("OK")) {
			InputCtrl.Consume("OK");
			ActionOk();
		}
	}

	void ActionOk()
	{
		UIController.GetInstance().DismissTutorial();
	}
}
