/*
 * Loads four textures from a Resources folder named after WorldName into the materials of four
 * scene objects found by name, then sways layers 1 to 3 sideways around their starting positions
 * with SmoothDamp. Each nearer layer moves twice as far as the one behind it (0.04, 0.08, 0.16),
 * giving parallax, while the sky layer stays put.
 */
using UnityEngine;
public sealed class UIBackground : MonoBehaviour
{
	public string WorldName;

	private GameObject Layer0;

	private GameObject Layer1;

	private GameObject Layer2;

	private GameObject Layer3;

	private Vector3 target1;

	private Vector3 target2;

	private Vector3 target3;

	private const float overflow1 = 0.04f;

	private const float overflow2 = 0.08f;

	private const float overflow3 = 0.16f;

	private Vector3 center1;

	private Vector3 center2;

	private Vector3 center3;

	private Vector3 velocity1 = Vector3.zero;

	private Vector3 velocity2 = Vector3.zero;

	private Vector3 velocity3 = Vector3.zero;

	private const float smoothTime = 3f;

	private float direction = 1f;

	private bool moving1;

	private bool moving2;

	private bool moving3;

	private Texture2D texture0;

	private Texture2D texture1;

	private Texture2D texture2;

	private Texture2D texture3;

	private void Start()
	{
		Layer0 = GameObject.Find("0_Sky");
		Layer1 = GameObject.Find("1_Back");
		Layer2 = GameObject.Find("2_Middle");
		Layer3 = GameObject.Find("3_Front");
		string text = WorldName + "/Background/UD/";
		texture0 = Resources.Load<Texture2D>(text + "Layer0");
		// Setting the texture on sharedMaterial changes the material shared by every renderer that
		// uses it, not a copy for this object.
		Layer0.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture0);
		texture1 = Resources.Load<Texture2D>(text + "Layer1");
		Layer1.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture1);
		texture2 = Resources.Load<Texture2D>(text + "Layer2");
		Layer2.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture2);
		texture3 = Resources.Load<Texture2D>(text + "Layer3");
		Layer3.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", texture3);
		velocity1 = Vector3.zero;
		velocity2 = Vector3.zero;
		velocity3 = Vector3.zero;
		// Start positions are kept as fixed centres; every later target is a centre plus or minus
		// its overflow.
		center1 = Layer1.transform.position;
		center2 = Layer2.transform.position;
		center3 = Layer3.transform.position;
		target1 = center1;
		target2 = center2;
		target3 = center3;
		direction = 1f;
		target1.x += direction * 0.04f;
		target2.x += direction * 0.08f;
		target3.x += direction * 0.16f;
		moving1 = true;
		moving2 = true;
		moving3 = true;
	}

	private void Update()
	{
		if (moving1)
		{
			Layer1.transform.position = Vector3.SmoothDamp(Layer1.transform.position, target1, ref velocity1, 3f);
		}
		if (moving2)
		{
			Layer2.transform.position = Vector3.SmoothDamp(Layer2.transform.position, target2, ref velocity2, 3f);
		}
		if (moving3)
		{
			Layer3.transform.position = Vector3.SmoothDamp(Layer3.transform.position, target3, ref velocity3, 3f);
		}
		// A squared distance of 0.001 means within about 0.032 units; a layer closer than that
		// stops moving.
		if ((target1 - Layer1.transform.position).sqrMagnitude <= 0.001f)
		{
			moving1 = false;
		}
		if ((target2 - Layer2.transform.position).sqrMagnitude <= 0.001f)
		{
			moving2 = false;
		}
		if ((target3 - Layer3.transform.position).sqrMagnitude <= 0.001f)
		{
			moving3 = false;
		}
		// Only the front layer's arrival flips the swing, and it restarts all three layers, even
		// ones still short of their old targets. The first front swing runs from the centre to
		// +0.16; each later one goes from one side to the other, 0.32 units.
		if (!moving3)
		{
			direction = 0f - direction;
			target1.x = center1.x + direction * 0.04f;
			target2.x = center2.x + direction * 0.08f;
			target3.x = center3.x + direction * 0.16f;
			moving1 = true;
			moving2 = true;
			moving3 = true;
		}
	}

	private void OnDestroy()
	{
	}
}
