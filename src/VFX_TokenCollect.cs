/*
 * Destroys its object after the particle duration plus start lifetime; 1 s plus 0.5 s gives 1.5 s.
 */
using System;
using UnityEngine;

public sealed class VFX_TokenCollect : MonoBehaviour
{
	private void Start()
	{
		UnityEngine.Object.Destroy(base.gameObject, base.GetComponent<ParticleSystem>().duration + base.GetComponent<ParticleSystem>().startLifetime);
	}
}
