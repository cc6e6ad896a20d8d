using UnityEngine;

/// <summary>
/// The level camera: pans to a target (PanTo), then follows the miner inside the level bounds;
/// zooms in at the end of a level, shakes, and keeps the corner and vignette settings the
/// screen effects read.
/// </summary>
public class CameraController : MonoBehaviour
{
	public float viewsizeY = 9f;
	public bool ZoomIn;
	public float zoomedOutSizeY = 9f;
	public float zoomedInSizeY = 3f;
	public float panTime = 0.5f;
	public Color CornersColor = Color.black;
	public bool SpyglassVignette;

	public PanTarget CurrentTarget { get; private set; }

	private GameObject _player;
	private Vector2 _min;
	private Vector2 _max;
	private bool _panning;
	private PanTarget _panTarget;
	private Vector3 _panFrom;
	private float _panElapsed;
	private float _shakeLeft;
	private Vector3 _shakeOffset;

	public void SetLevelBounds(Vector2 min, Vector2 max)
	{
		_min = min;
		_max = max;
	}

	public void SetDarkenedCornersColor(Color color)
	{
		CornersColor = color;
	}

	/// <summary>
	/// A new miner (or none) puts the camera back on the level select, so play waits for the next
	/// pan to him.
	/// </summary>
	public void SetPlayer(GameObject player)
	{
		_player = player;
		_panning = false;
		CurrentTarget = PanTarget.LevelSelect;
	}

	/// <summary>
	/// Moves over panTime seconds of game time; CurrentTarget changes on arrival.
	/// </summary>
	public void PanTo(PanTarget target)
	{
		_panTarget = target;
		_panFrom = transform.position - _shakeOffset;
		_panElapsed = 0f;
		_panning = true;
	}

	public void ZoomOutInstant()
	{
		ZoomIn = false;
		viewsizeY = zoomedOutSizeY;
	}

	public void ExecuteCameraShake()
	{
		_shakeLeft = 0.3f;
	}

	/// <summary>
	/// The spyglass vignette comes with free look: the camera stops following the miner until it
	/// goes.
	/// </summary>
	public void SetSpyglassVignette(bool enable)
	{
		SpyglassVignette = enable;
		_panning = false;
		CurrentTarget = enable ? PanTarget.FreeFloat : PanTarget.Player;
	}

	/// <summary>
	/// Keeps the view inside the level: the centre stays half a view from each edge, or in the
	/// middle where the level is smaller than the view.
	/// </summary>
	public Vector3 ClampCameraTargetPos(Vector3 pos)
	{
		Camera cam = GetComponent<Camera>();
		float halfY = viewsizeY;
		float halfX = viewsizeY * (cam != null ? cam.aspect : 1f);
		pos.x = ClampAxis(pos.x, _min.x, _max.x, halfX);
		pos.y = ClampAxis(pos.y, _min.y, _max.y, halfY);
		return pos;
	}

	private static float ClampAxis(float value, float min, float max, float half)
	{
		if (max - min < half * 2f) {
			return (min + max) * 0.5f;
		}
		return Mathf.Clamp(value, min + half, max - half);
	}

	private Vector3 PlayerPos()
	{
		Vector3 pos = _player != null ? _player.transform.position : transform.position;
		pos = ClampCameraTargetPos(pos);
		pos.z = transform.position.z;
		return pos;
	}

	void Update()
	{
		Vector3 pos = transform.position - _shakeOffset;
		if (_panning) {
			_panElapsed += Time.deltaTime;
			Vector3 to = _panTarget == PanTarget.Player ? PlayerPos() : _panFrom;
			pos = Vector3.Lerp(_panFrom, to, _panElapsed / panTime);
			if (_panElapsed >= panTime) {
				_panning = false;
				CurrentTarget = _panTarget;
			}
		} else if (CurrentTarget == PanTarget.Player && _player != null) {
			pos = PlayerPos();
		}
		if (ZoomIn) {
			viewsizeY = Mathf.MoveTowards(viewsizeY, zoomedInSizeY, Time.deltaTime * 2f);
		}
		Camera cam = GetComponent<Camera>();
		if (cam != null) {
			cam.orthographicSize = viewsizeY;
		}
		_shakeOffset = Vector3.zero;
		if (_shakeLeft > 0f) {
			_shakeLeft -= Time.deltaTime;
			_shakeOffset = (Vector3)(Random.insideUnitCircle * 0.2f);
		}
		transform.position = pos + _shakeOffset;
	}
}
