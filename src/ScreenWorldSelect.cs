using UnityEngine;

public class ScreenWorldSelect : ScreenBase
{
}
