using UnityEngine;

public class ScreenHUD : MonoBehaviour
{
	public static bool isTeach;
	public static bool isBingDong;
	public static bool isShuangBei;
	public static bool isZhaYao;
	public static bool isHUDShow;
	public static bool isHUDShow_1;
	public static bool isSecondShop;

	public int time;

	public void Reset(float timeToComplete, int diamondsToComplete, int score1, int score2, int score3) { throw new System.NotImplementedException(); }
	public void RefreshPowerUps() { throw new System.NotImplementedException(); }
	public void EnablePowerups(bool green, bool blue, bool yellow, bool red) { throw new System.NotImplementedException(); }
	public void SetForGame() { throw new System.NotImplementedException(); }
	public void SetForCooldown() { throw new System.NotImplementedException(); }
	public void SetScore(int score) { throw new System.NotImplementedException(); }
	public void SetScore2x(bool enable) { throw new System.NotImplementedException(); }
	public void SetTreasureChests(int tokens) { throw new System.NotImplementedException(); }
	public void SetClock(int timeLeft, bool stopped) { throw new System.NotImplementedException(); }
	public void SetDiamonds(int diamonds, int required) { throw new System.NotImplementedException(); }
	public void SetPowerupBlueLabel(int count) { throw new System.NotImplementedException(); }
	public void SetPowerupGreenLabel(int count) { throw new System.NotImplementedException(); }
	public void SetPowerupRedLabel(int count) { throw new System.NotImplementedException(); }
	public void SetPowerupYellowLabel(int count) { throw new System.NotImplementedException(); }
	public void CooldownCountdown(int seconds) { throw new System.NotImplementedException(); }
	public void ShowDoorOpened() { throw new System.NotImplementedException(); }
	public void ResetClockAnimation() { throw new System.NotImplementedException(); }
	public void HideMessage() { throw new System.NotImplementedException(); }
	public void ResetControllerConfig(GameController.ControlsConfiguration controls, bool dpadOnLeft) { throw new System.NotImplementedException(); }
}
