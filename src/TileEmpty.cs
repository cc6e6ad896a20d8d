using UnityEngine;

public class TileEmpty : TileBasic
{
}
