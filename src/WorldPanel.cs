using UnityEngine;

/// <summary>
/// One cave's button in the world select: name, stars won of the total, and the lock with the
/// stars it needs. A tap on an open cave chooses it; a tap on a locked one does nothing.
/// </summary>
public sealed class WorldPanel : MonoBehaviour, IWorldPanel
{
	public UILabel lbName;
	public UILabel lbStars;
	public UILabel lbRequired;
	public GameObject goLock;

	private ScreenWorldSelect _parent;
	private CaveInfo _info;
	private bool _locked;

	public void SetParent(ScreenWorldSelect parent)
	{
		_parent = parent;
	}

	public void SetWorld(CaveInfo info, bool locked, bool lastLocked, bool purchased, int starsWon, int starsTotal)
	{
		_info = info;
		_locked = locked;
		lbName.text = Localization.Get(info.displayName);
		lbStars.text = starsWon + "/" + starsTotal;
		goLock.SetActive(locked);
		// Behind another locked cave only the lock shows, not what this one needs.
		lbRequired.text = locked && !lastLocked && CaveInfo.IsStarUnlock(info.type) ? info.GetStarsRequired().ToString() : string.Empty;
	}

	public void Unlock()
	{
		_locked = false;
		goLock.SetActive(false);
	}

	public void ActionSelectWorld()
	{
		if (_locked) {
			Debug.Log("World locked: " + _info.name);
			return;
		}
		_parent.SelectWorld(_info);
	}

	void OnClick()
	{
		ActionSelectWorld();
	}
}
