using UnityEngine;

/// <summary>
/// The continue screen after the miner's death: continuing costs scVars.continue_cost gold and
/// respawns him in the level (Controller.RespawnInLevel); short of gold it opens the store;
/// giving up, or Back, leaves the level.
/// </summary>
public class Continue : ScreenBase
{
	public static bool isDestroy;
	public static bool _isShowClose;
	public static bool _isShow;

	public UILabel Cost;
	public UILabel Gold;
	public GameObject ContinueButton;
	public GameObject GiveUpButton;

	private Inventory _inventory;

	void Start()
	{
		_inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		Cost.text = string.Format(Localization.Get("STR_CONTINUE_COST"), scVars.continue_cost);
		OnUpdateInventory();
		UIEventListener.Get(ContinueButton).onClick = delegate(GameObject go) { ActionContinue(); };
		UIEventListener.Get(GiveUpButton).onClick = delegate(GameObject go) { ActionGiveUp(); };
		InputCtrl.backPressedEvent += ActionGiveUp;
	}

	void OnDestroy()
	{
		InputCtrl.backPressedEvent -= ActionGiveUp;
	}

	// Sent by the inventory whenever a count changes.
	void OnUpdateInventory()
	{
		Gold.text = string.Format(Localization.Get("STR_GOLD_HELD"), _inventory.GetItemCount(TileId.Premium));
	}

	public void ActionContinue()
	{
		if (_inventory.GetItemCount(TileId.Premium) < scVars.continue_cost) {
			// The store's back button then leaves for the level select.
			_isShowClose = true;
			MoveForward("store");
			return;
		}
		_inventory.ConsumeItem(TileId.Premium, scVars.continue_cost);
		GetController().RespawnInLevel();
		MoveForward("game");
	}

	public void ActionGiveUp()
	{
		MoveForward("level");
	}
}
