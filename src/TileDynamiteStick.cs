using UnityEngine;

/// <summary>
/// A stick of dynamite; once lit it blows up the 3x3 cells around it after fuseTime seconds of
/// play.
/// </summary>
public class TileDynamiteStick : TileDynamic
{
	public float fuseTime = 2f;

	private float _explodeAt = -1f;

	public void LightFuse()
	{
		_explodeAt = Time.time + fuseTime;
	}

	protected override bool Step()
	{
		if (_explodeAt < 0f || Time.time < _explodeAt) {
			return false;
		}
		_explodeAt = -1f;
		GameObject blast = ObjectPool.Instance.GetObjectForType("Dynamite_Explosion", false);
		blast.transform.position = transform.position;
		VFXUtils.PlayFVX(blast);
		controller.mainCamera.ExecuteCameraShake();
		controller.ExplodeTiles(tileGridPosition, 3);
		controller.Kill(this, null);
		return true;
	}
}
