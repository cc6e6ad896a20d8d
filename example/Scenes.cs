/*
 * Registers a builder for each scene with Host and then loads "Preload"; each builder makes
 * objects through Child, adds components and sets their fields. Objects whose components get
 * fields set are first made inactive and reactivated afterwards, so by Unity's rules their Awake
 * and OnEnable run only once those fields hold values. The main scene builds the camera, UI root,
 * background and pools before the Controller object, which is wired to them last.
 */
using UnityEngine;

/// <summary>
/// Builds the game's two scenes in code, as the engine's scene files would: "Preload" and the
/// main scene "BD_MainScene".
/// </summary>
public static class Scenes
{
	public static void Start()
	{
		Host.RegisterScene("Preload", BuildPreload);
		Host.RegisterScene("BD_MainScene", BuildMain);
		Host.LoadScene("Preload");
	}

	/// <summary>
	/// A null parent gives a root object; the names matter, because other code finds these objects
	/// by path, such as "/Inventory", "/UI Root" and "/Controller".
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	static GameObject View(string path)
	{
		// The `as` cast gives null when nothing loads at that path or the asset is not a
		// GameObject, so callers must handle null.
		return Resources.Load(path, typeof(GameObject)) as GameObject;
	}

	static void BuildPreload()
	{
		GameObject root = Child(null, "Preload");
		// The root stays inactive until the Preload component has its three child objects, so it
		// never wakes with those fields unset.
		root.SetActive(false);
		Preload preload = root.AddComponent<Preload>();
		preload.goCopyright = Child(root, "Copyright");
		preload.goLoading = Child(root, "Loading");
		preload.goLoading.AddComponent<UISprite>();
		preload.goLoading.AddComponent<loaldingControl>();
		preload.goWatermark = Child(root, "Watermark");
		root.SetActive(true);
	}

	static void BuildMain()
	{
		Child(null, "DetectLanguage").AddComponent<DetectLanguage>();
		Child(null, "UmengManager").AddComponent<UmengManager>();
		Child(null, "Device").AddComponent<Device>();
		Child(null, "Inventory").AddComponent<Inventory>();
		Child(null, "Social").AddComponent<scVars>();
		Child(null, "TileTypes").AddComponent<TileTypes>();
		Child(null, "ptFrozenSmoke").AddComponent<ParticleSystem>();

		GameObject background = Child(null, "Background");
		background.SetActive(false);
		UIBackground layers = background.AddComponent<UIBackground>();
		foreach (string name in new string[] { "0_Sky", "1_Back", "2_Middle", "3_Front" }) {
			Child(background, name).AddComponent<MeshRenderer>();
		}

		// The camera sits at PIV/TitleRoot/Main Camera; the MainCamera tag lets Camera.main return
		// it.
		GameObject cameraObject = Child(Child(Child(null, "PIV"), "TitleRoot"), "Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		CameraController cameraController = cameraObject.AddComponent<CameraController>();
		Fisheye fisheye = cameraObject.AddComponent<Fisheye>();
		// Fisheye is added disabled and handed to UIController, which owns turning it on.
		fisheye.enabled = false;

		GameObject uiRoot = Child(null, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		Child(uiRoot, "Advert").AddComponent<ZalnotiaAds>();

		GameObject pool = Child(null, "ObjectPool");
		pool.SetActive(false);
		ObjectPool objectPool = pool.AddComponent<ObjectPool>();
		objectPool.objectPrefabs = new GameObject[] { View("DE_Default/Prefabs/diamondTile"), View("DE_Default/Prefabs/Dynamite_Explosion") };
		// No buffer counts are given for the pool's prefabs.
		objectPool.amountToBuffer = new int[0];
		// Both prefabs must load or the pool gets none at all, so it never holds a null prefab
		// entry.
		if (objectPool.objectPrefabs[0] == null || objectPool.objectPrefabs[1] == null) {
			objectPool.objectPrefabs = new GameObject[0];
		}
		pool.SetActive(true);

		GameObject vfx = Child(null, "VFXPoolManager");
		vfx.SetActive(false);
		vfx.AddComponent<VFXPoolManager>().DirtBurst = View("DE_Default/Prefabs/DirtBurst");
		vfx.SetActive(true);

		GameObject bubbles = Child(null, "BubbleManager");
		bubbles.SetActive(false);
		BubbleManager bubbleManager = bubbles.AddComponent<BubbleManager>();
		bubbleManager.ScorePrefab = View("UI/Prefabs/PointsBubble");
		bubbleManager.TokenPrefab = View("UI/Prefabs/TokenBubble");
		bubbles.SetActive(true);

		Child(null, "GachaManager").AddComponent<GachaManager>();
		Child(null, "TaskManager").AddComponent<TaskManager>();
		Child(null, "MesManager").AddComponent<MesManager>();

		GameObject controllerObject = Child(null, "Controller");
		controllerObject.SetActive(false);
		// GameController starts before Controller.Start disables it, so its references are set on the menus too.
		controllerObject.AddComponent<GameController>().mainCamera = cameraController;
		// GameController is added first, so on the shared object its Awake and Start come before
		// those of Controller and UIController.
		controllerObject.AddComponent<Controller>();
		UIController ui = controllerObject.AddComponent<UIController>();
		ui.UIRootObject = uiRoot;
		ui.Fisheye = fisheye;
		ui.CameraController = cameraController;
		ui.Background = layers;
		controllerObject.AddComponent<PowerUpManager>();
		controllerObject.SetActive(true);
		// Background is activated only after the Controller object, so UIBackground wakes after
		// the UIController that holds it as ui.Background.
		background.SetActive(true);
	}
}
