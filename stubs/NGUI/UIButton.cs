// Stand-in for the NGUI UI toolkit's button: a marker.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
