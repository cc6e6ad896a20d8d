using UnityEngine;

public class TileDirt : TileBasic
{
}
