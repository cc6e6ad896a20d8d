/*
 * Restarts a particle effect by turning its object off and on, then playing it.
 */
using UnityEngine;

public sealed class VFXUtils
{
	public static void PlayFVX(GameObject vfx)
	{
		vfx.SetActive(false);
		vfx.SetActive(true);
		vfx.GetComponent<ParticleSystem>().Play();
	}
}
