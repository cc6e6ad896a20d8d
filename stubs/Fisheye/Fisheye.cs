// Stand-in for the engine's standard fisheye image effect: keeps its strengths, draws nothing.
using UnityEngine;

public class Fisheye : MonoBehaviour
{
	public float strengthX = 0.05f;
	public float strengthY = 0.05f;
}
