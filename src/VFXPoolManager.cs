/*
 * Keeps a ring of ten DirtBurst particle objects, created in Start and reused round-robin by
 * TriggerDirt. Update turns off each active one whose particles have all died. Awake keeps the
 * first instance as the one GetInstance returns and destroys any later copy's GameObject.
 */
using System;
using UnityEngine;

public class VFXPoolManager : MonoBehaviour
{
	private static VFXPoolManager _instance;
	public GameObject DirtBurst;
	private GameObject[] _dirtFX;
	private int _dirtIndex;

	protected VFXPoolManager()
	{
	}

	public static VFXPoolManager GetInstance()
	{
		return _instance;
	}

	protected void Awake()
	{
		if (_instance != null && _instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		_instance = this;
	}

	private void Start()
	{
		// The pool exists only after this runs, so TriggerDirt needs Start to have run.
		AllocateDirt(10);
	}

	private void Update()
	{
		for (int i = 0; i < _dirtFX.Length; i++)
		{
			// IsAlive(true) includes child systems, so a burst stays active until all its parts
			// finish.
			if (_dirtFX[i].activeSelf && !_dirtFX[i].GetComponent<ParticleSystem>().IsAlive(true))
			{
				_dirtFX[i].SetActive(false);
			}
		}
	}

	private void AllocateDirt(int capacity)
	{
		_dirtFX = new GameObject[capacity];
		for (int i = 0; i < capacity; i++)
		{
			_dirtFX[i] = UnityEngine.Object.Instantiate(DirtBurst, Vector3.zero, Quaternion.identity) as GameObject;
			_dirtFX[i].SetActive(false);
		}
		_dirtIndex = 0;
	}

	public void TriggerDirt(Vector3 position, Quaternion orientation)
	{
		// Takes the oldest slot: with 10 slots, the 11th call restarts the first burst even if it
		// is still playing.
		GameObject one_fx = _dirtFX[_dirtIndex];
		// Pool objects are instantiated without a parent, so their local position and rotation are
		// world values.
		one_fx.transform.localPosition = position;
		one_fx.transform.localRotation = orientation;
		one_fx.SetActive(true);
		one_fx.GetComponent<ParticleSystem>().Play();
		_dirtIndex++;
		if (_dirtIndex >= _dirtFX.Length)
		{
			_dirtIndex = 0;
		}
	}

	private void ReleaseDirt()
	{
	}
}
