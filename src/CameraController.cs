using UnityEngine;

public class CameraController : MonoBehaviour
{
	public float viewsizeY;
	public bool ZoomIn;
	public PanTarget CurrentTarget { get; private set; }

	public void SetLevelBounds(Vector2 min, Vector2 max) { throw new System.NotImplementedException(); }
	public void SetDarkenedCornersColor(Color color) { throw new System.NotImplementedException(); }
	public void SetPlayer(GameObject player) { throw new System.NotImplementedException(); }
	public void ZoomOutInstant() { throw new System.NotImplementedException(); }
	public void ExecuteCameraShake() { throw new System.NotImplementedException(); }
	public void SetSpyglassVignette(bool enable) { throw new System.NotImplementedException(); }
	public Vector3 ClampCameraTargetPos(Vector3 pos) { throw new System.NotImplementedException(); }
}
