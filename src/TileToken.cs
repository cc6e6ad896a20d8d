using UnityEngine;

public class TileToken : TileDynamic
{
}
