using UnityEngine;

public class TilePowerup : TileDynamic
{
}
