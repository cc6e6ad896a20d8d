using UnityEngine;

public class TileDynamiteStick : TileDynamic
{
	public void LightFuse() { throw new System.NotImplementedException(); }
}
