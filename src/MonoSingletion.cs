using UnityEngine;

/// <summary>
/// One component of type T in the scene, reachable through Instance.
/// </summary>
public class MonoSingletion<T> : MonoBehaviour where T : MonoSingletion<T>
{
	private static T _instance;

	public static T Instance
	{
		get {
			if ((MonoBehaviour)_instance == null) {
				_instance = (T)FindObjectOfType(typeof(T));
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		_instance = (T)this;
	}
}
