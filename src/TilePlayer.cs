using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The miner. Moves a cell a step from the controller's d-pad state (HUD d-pad and slide) and the
/// Horizontal/Vertical axes, digs the dirt it enters, pushes boulders sideways and collects what
/// it walks into; its death puts the controller in State.Failed.
/// </summary>
public class TilePlayer : TileDynamic
{
	public enum InputMask
	{
		NONE,
		DYNAMITE,
		FREEZE,
		SPYGLASS
	}

	public static int teachIndex;
	public GameObject FreezeTriggerVFX;
	public GameObject Score2xVFX;
	public ParticleSystem ptFreezeCountdown;
	public ParticleSystem ptImmuneCountdown;
	public ParticleSystem ptScore2xCountdown;
	public Vector2 GrabAxis;

	// A newly pressed direction is queued, so a tap shorter than a step still makes one.
	private List<IntVector2> _queued = new List<IntVector2>();
	private IntVector2 _held;
	private bool _exited;
	private InputMask _ignored = InputMask.NONE;
	private InputMask _allowedOnly = InputMask.NONE;
	// The pad's power-up buttons, as the tutorials read them.
	private static readonly string[] _powerupKeys = { "PowerupGreen", "PowerupBlue", "PowerupYellow", "PowerupRed" };
	private static readonly TileId[] _powerupKeyIds = { TileId.Dynamite, TileId.StopTime, TileId.FreeFloat, TileId.Score2x };

	public bool IsGrabbing()
	{
		return controller.GetGrabButtonState();
	}

	public void ResolveInput()
	{
		// No moves or power-up keys while time is stopped, the spyglass looks around or a tutorial
		// waits for its power-up (the tutorial reads that key itself).
		bool locked = Time.timeScale == 0f || _allowedOnly != InputMask.NONE || controller.mainCamera.CurrentTarget == PanTarget.FreeFloat;
		for (int i = 0; i < _powerupKeys.Length && !locked; i++) {
			if (InputCtrl.GetButtonDown(_powerupKeys[i])) {
				TriggerPowerup(_powerupKeyIds[i]);
			}
		}
		if (locked) {
			_queued.Clear();
			_held = IntVector2.zero;
			GrabAxis = Vector2.zero;
			return;
		}
		Vector2 dpad = controller.GetDpadState();
		float x = dpad.x + InputCtrl.GetAxis("Horizontal");
		float y = dpad.y + InputCtrl.GetAxis("Vertical");
		IntVector2 dir = IntVector2.zero;
		if (Mathf.Abs(x) >= Mathf.Abs(y) && Mathf.Abs(x) > 0.5f) {
			dir.x = x > 0f ? 1 : -1;
		} else if (Mathf.Abs(y) > 0.5f) {
			dir.y = y > 0f ? 1 : -1;
		}
		if (dir != _held && dir != IntVector2.zero && _queued.Count < 4) {
			_queued.Add(dir);
		}
		_held = dir;
		GrabAxis = IsGrabbing() ? (Vector2)dir : Vector2.zero;
	}

	protected override bool Step()
	{
		if (_exited) {
			return false;
		}
		IntVector2 dir = _held;
		if (_queued.Count > 0) {
			dir = _queued[0];
			_queued.RemoveAt(0);
		}
		if (dir == IntVector2.zero) {
			return false;
		}
		if (dir.y == 0) {
			TileSet ahead = controller.GetTile(tileGridPosition + dir);
			for (int i = 0; ahead.dynamicTiles != null && i < ahead.dynamicTiles.Count; i++) {
				TileBoulder boulder = ahead.dynamicTiles[i] as TileBoulder;
				if (boulder != null) {
					boulder.Push(dir);
					break;
				}
			}
		}
		IntVector2 dest = controller.GetDestinationForDirection(this, dir);
		if (dest == tileGridPosition) {
			return false;
		}
		controller.MoveTile(this, dest);
		return true;
	}

	public void EnterLevel()
	{
		_exited = false;
		Revive();
	}

	public void ExitLevel()
	{
		_exited = true;
		_queued.Clear();
	}

	public void Revive()
	{
		killed = false;
		_queued.Clear();
		_held = IntVector2.zero;
		transform.localEulerAngles = Vector3.zero;
	}

	protected override float OnKilled()
	{
		controller.currentState = GameController.State.Failed;
		return 0f;
	}

	/// <summary>
	/// Uses one of the inventory's power-ups when it is available, in stock, not masked and not
	/// already running.
	/// </summary>
	public void TriggerPowerup(TileId id)
	{
		InputMask input = id == TileId.Dynamite ? InputMask.DYNAMITE : id == TileId.StopTime ? InputMask.FREEZE : id == TileId.FreeFloat ? InputMask.SPYGLASS : InputMask.NONE;
		if (_allowedOnly != InputMask.NONE ? input != _allowedOnly : input != InputMask.NONE && input == _ignored) {
			return;
		}
		PowerUpManager powerUps = controller.GetPowerUpManager();
		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		if (powerUps.IsAvailable(id) && inventory.GetItemCount(id) > 0 && powerUps.Use(id)) {
			inventory.ConsumeItem(id, 1);
		}
	}

	// NONE lifts every mask.
	public void IgnoreInputs(InputMask mask)
	{
		_ignored = mask;
		_allowedOnly = InputMask.NONE;
	}

	// Only that power-up stays on: no moves, no other power-up, its key left to the tutorial.
	public void IgnoreInputsExcept(InputMask mask)
	{
		_allowedOnly = mask;
		_ignored = InputMask.NONE;
	}
}
