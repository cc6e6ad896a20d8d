using UnityEngine;

/// <summary>
/// A dug-out cell; anything may move in. Its direction names the sides that show an edge.
/// </summary>
public class TileEmpty : TileBasic
{
}
