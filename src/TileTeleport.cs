using UnityEngine;

public class TileTeleport : TileBasic
{
}
