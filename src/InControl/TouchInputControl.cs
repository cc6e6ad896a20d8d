/*
 * Layout enums for on-screen touch controls: nine anchor points, an oval or rectangle shape, and
 * percent or pixel units.
 */
using UnityEngine;


namespace InControl
{
	public enum TouchControlAnchor
	{
		TopLeft,
		CenterLeft,
		BottomLeft,
		TopCenter,
		Center,
		BottomCenter,
		TopRight,
		CenterRight,
		BottomRight
	}


	public enum TouchSpriteShape
	{
		Oval,
		Rectangle
	}


	public enum TouchUnitType
	{
		Percent,
		Pixels
	}
}
