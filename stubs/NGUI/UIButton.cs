// Stand-in for the NGUI UI toolkit's button: a marker whose isEnabled follows the component's enabled state.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
