using UnityEngine;

public class ButtonBase : MonoBehaviour
{
	protected string _functionName;
	protected string _spriteName;
	protected string _spriteNamePress;
	protected string _sfx;

	protected virtual void Start()
	{
	}

	protected void Refresh() { throw new System.NotImplementedException(); }
}
