/*
 * A screen with no behaviour of its own; Start and Update are empty.
 */
using UnityEngine;

public sealed class ScreenEpisodeSelect : ScreenBase
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
