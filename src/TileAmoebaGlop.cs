using UnityEngine;

public class TileAmoebaGlop : TileBasic
{
}
