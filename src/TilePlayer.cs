using UnityEngine;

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

	public bool IsGrabbing() { throw new System.NotImplementedException(); }
	public void ResolveInput() { throw new System.NotImplementedException(); }
	public void EnterLevel() { throw new System.NotImplementedException(); }
	public void ExitLevel() { throw new System.NotImplementedException(); }
	public void Revive() { throw new System.NotImplementedException(); }
	public void TriggerPowerup(TileId id) { throw new System.NotImplementedException(); }
	public void IgnoreInputs(InputMask mask) { throw new System.NotImplementedException(); }
	public void IgnoreInputsExcept(InputMask mask) { throw new System.NotImplementedException(); }
}
