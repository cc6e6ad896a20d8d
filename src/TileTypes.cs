/*
 * Loads and caches tile and decoration prefabs from Resources, then instantiates tiles and
 * decorations on level cells. A static constructor fills a table of default prefab paths per
 * TileId. Each loader first tries a world-specific path and falls back to that default. The static
 * entry points go through the instance set in Awake, so the component must be awake before they
 * are called. LoadCommonTileAssets runs as a coroutine that yields a frame between loads and sets
 * asyncLoadInProgress while it works. It also creates the tilePrefabs dictionary that
 * LoadLevelTileAssets and CreateTile later add to. The unload methods drop references and ask
 * Resources to free unused assets.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TileTypes : MonoBehaviour  {

	/// <summary>
	/// Set in Awake, and every static method below dereferences it, so calling them before Awake
	/// throws a NullReferenceException.
	/// </summary>
	public static TileTypes instance;

	/// <summary>
	/// Load using TileId as Key.
	/// <summary>
	/// <remarks>
	/// These tiles have only 1 Tile associated with that TileId. Use the arrays for other custom tiles like Wall and Empty.
	/// </remarks>
	[HideInInspector]
	public Dictionary<TileId, GameObject> tilePrefabs;

	/// <summary>
	/// Load Empty Tile Types here.
	/// </summary>
	[HideInInspector]
	public GameObject[] tilePrefabsEmpty;

	/// <summary>
	/// Load Wall Tile Types here.
	/// </summary>
	[HideInInspector]
	public GameObject[] tilePrefabsWall;

	/// <summary>
	/// Load Slant Tile Types here.
	/// </summary>
	[HideInInspector]
	public GameObject[] tilePrefabsSlant;

	/// <summary>
	/// Fallback Resources paths keyed by TileId, filled once by the static constructor. The loaders
	/// index it directly, so an id missing here throws KeyNotFoundException when the default is
	/// needed.
	/// </summary>
	private static Dictionary<TileId, string> tilePrefabsDefault;

	/// <summary>
	/// Filled by Decorations.Load at the end of the common-asset coroutine;
	/// LoadTileDecorationAssets reads its path list, so it must run after that coroutine completes.
	/// </summary>
	public static Decorations decorations;

	/// <summary>
	/// Indexed by each decoration pair's Key rather than by list position, and slots whose prefab
	/// did not load stay null.
	/// </summary>
	[HideInInspector]
	public GameObject[] decorationPrefabs;

	/// <summary>
	/// Shared by both load coroutines: true from the start of a load until its last step. The
	/// empty-list exit of the decoration coroutine leaves it unchanged.
	/// </summary>
	public static bool asyncLoadInProgress = false;


	/// <summary>
	/// Debug log util.
	/// </summary>
	/// <param name="text">Text.</param>
	private static void DebugLogging(string text) {
	}


	// --------------------------------------------------------------------------------
	static TileTypes() {
		DebugLogging("TileTypes::Constructor");

		// Several ids share one path, such as the four diamond colours and the token-like pickups,
		// so they resolve to the same prefab asset.
		tilePrefabsDefault = new Dictionary<TileId, string>();
		tilePrefabsDefault[TileId.Player] = "DE_Default/Prefabs/playerTile";
		tilePrefabsDefault[TileId.Empty] = "DE_Default/Prefabs/dirt";
		tilePrefabsDefault[TileId.Dirt] = "DE_Default/Prefabs/dirt_urdl";
		tilePrefabsDefault[TileId.Wall] = "DE_Default/Prefabs/wall";
		tilePrefabsDefault[TileId.Wall_Destruct] = "DE_Default/Prefabs/wallDestructibleTile";
		tilePrefabsDefault[TileId.End] = "DE_Default/Prefabs/endTile";
		tilePrefabsDefault[TileId.EndClosed] = "DE_Default/Prefabs/endTileClosed";
		tilePrefabsDefault[TileId.Slant] = "DE_Default/Prefabs/slant";
		tilePrefabsDefault[TileId.Boulder] = "DE_Default/Prefabs/boulderTile";
		tilePrefabsDefault[TileId.BoulderUnpushable] = "DE_Default/Prefabs/boulderUnpushableTile";
		tilePrefabsDefault[TileId.Diamond_Blue] = "DE_Default/Prefabs/diamondTile";
		tilePrefabsDefault[TileId.Diamond_Yellow] = "DE_Default/Prefabs/diamondTile";
		tilePrefabsDefault[TileId.Diamond_Green] = "DE_Default/Prefabs/diamondTile";
		tilePrefabsDefault[TileId.Diamond_Red] = "DE_Default/Prefabs/diamondTile";
		tilePrefabsDefault[TileId.Teleport_Blue] = "DE_Default/Prefabs/teleportTileBlue";
		tilePrefabsDefault[TileId.Teleport_Red] = "DE_Default/Prefabs/teleportTileRed";
		tilePrefabsDefault[TileId.Token] = "DE_Default/Prefabs/tokenTile";
		tilePrefabsDefault[TileId.DynamiteStick] = "DE_Default/Prefabs/dynamiteStickTile";
		tilePrefabsDefault[TileId.MagicWall] = "DE_Default/Prefabs/magicWall";
		tilePrefabsDefault[TileId.Token_Reward] = "DE_Default/Prefabs/tokenTile";
		tilePrefabsDefault[TileId.Token_Purchase] = "DE_Default/Prefabs/tokenTile";
		tilePrefabsDefault[TileId.Token_Event] = "DE_Default/Prefabs/tokenTile";
		tilePrefabsDefault[TileId.FireFly] = "DE_Default/Prefabs/FireFly";
		tilePrefabsDefault[TileId.OniDemonVertical] = "DE_Default/Prefabs/OniDemonVertical";
		tilePrefabsDefault[TileId.ButterFly] = "DE_Default/Prefabs/ButterFly";
		tilePrefabsDefault[TileId.JadeDragon] = "DE_Default/Prefabs/JadeDragonTile";
		tilePrefabsDefault[TileId.JadeDragonBody] = "DE_Default/Prefabs/JadeDragonBodyTile";
		tilePrefabsDefault[TileId.OniDemon] = "DE_Default/Prefabs/OniDemon";
		tilePrefabsDefault[TileId.Sumo] = "DE_Default/Prefabs/SumoTile";
		tilePrefabsDefault[TileId.Amoeba] = "DE_Default/Prefabs/AmoebaTile";
		tilePrefabsDefault[TileId.AmoebaBody] = "DE_Default/Prefabs/AmoebaBodyTile";
		tilePrefabsDefault[TileId.AmoebaGlop] = "DE_Default/Prefabs/amoeba_urdlh";
		tilePrefabsDefault[TileId.Miasma] = "DE_Default/Prefabs/MiasmaTile";
		tilePrefabsDefault[TileId.Bat] = "DE_Default/Prefabs/Bat";
		tilePrefabsDefault[TileId.Ghost] = "DE_Default/Prefabs/GhostTile";
		tilePrefabsDefault[TileId.GhostSpawn] = "DE_Default/Prefabs/GhostSpawnTile";
		tilePrefabsDefault[TileId.StopTime] = "DE_Default/Prefabs/stopTimeTile";
		tilePrefabsDefault[TileId.Score2x] = "DE_Default/Prefabs/score2xTile";
		tilePrefabsDefault[TileId.Dynamite] = "DE_Default/Prefabs/dynamiteTile";
		tilePrefabsDefault[TileId.FreeFloat] = "DE_Default/Prefabs/FreeFloat";
		tilePrefabsDefault[TileId.TutorialTrigger] = "DE_Default/Prefabs/TutorialTriggerTile";
		tilePrefabsDefault[TileId.Premium] = "DE_Default/Prefabs/tokenTile";
        tilePrefabsDefault[TileId.Energy] = "DE_Default/Prefabs/tokenTile";
        tilePrefabsDefault[TileId.Life] = "DE_Default/Prefabs/tokenTile";
        tilePrefabsDefault[TileId.Stamina] = "DE_Default/Prefabs/tokenTile";
        tilePrefabsDefault[TileId.PhysicalCoupon] = "DE_Default/Prefabs/tokenTile";
    }


    // --------------------------------------------------------------------------------
    void Awake() {
		// A later instance's Awake simply overwrites this reference.
		instance = this;
	}


	// --------------------------------------------------------------------------------
	public static void LoadCommonTileAssets(string world, LevelFlow caves) {
		// Starts the load as a coroutine on the instance, so the call returns before the prefabs
		// are ready.
		instance.StartCoroutine(instance._LoadCommonTileAssets(world, caves));
	}

	// --------------------------------------------------------------------------------
	public static void LoadLevelTileAssets(TileGrid grid) {
		// Passes null world paths, so uncached tiles load from default paths; tilePrefabs must
		// already exist from LoadCommonTileAssets or ContainsKey throws.
		instance._LoadLevelTileAssets(grid, null);
	}


	// --------------------------------------------------------------------------------
	public static void UnloadAllTileAssets() {
		instance._UnloadAllTileAssets();
	}

	// --------------------------------------------------------------------------------
	public static void LoadTileDecorationAssets() {
		// Reads decorations, which is only set by the common-asset coroutine, so calling earlier
		// throws on the null reference.
		instance.StartCoroutine(instance._LoadTileDecorationAssets(decorations.decorationPrefabPaths));
	}

	// --------------------------------------------------------------------------------
	public static void UnloadAllDecorationAssets() {
		instance._UnloadAllDecorationAssets();
	}

	// --------------------------------------------------------------------------------
	private GameObject _LoadTileAsset(TileId id, Dictionary<TileId, string> tilePrefabPaths) {
		GameObject tilePrefab = null;
		string tilePrefabPath = string.Empty;
		if ( tilePrefabPaths != null && tilePrefabPaths.TryGetValue(id, out tilePrefabPath) == true) {
			tilePrefab = Resources.Load(tilePrefabPath, typeof(GameObject)) as GameObject;
		}
		if (tilePrefab == null) {
			tilePrefab = Resources.Load(tilePrefabsDefault[id], typeof(GameObject)) as GameObject;
		}

		return tilePrefab;
	}

	// --------------------------------------------------------------------------------
	private GameObject[] _LoadTileDirectionalAsset(TileId id, Dictionary<TileId, string> tilePrefabPaths) {
		// Get prefix dir.
		var tileDirectionsAsArray = (TileDirection[])Enum.GetValues (typeof(TileDirection));
		// One slot per TileDirection value, stored at the enum's integer value, so those values
		// must run from 0 to count-1 for the stores below to stay in range.
		var goArray = new GameObject[tileDirectionsAsArray.Length];

		// Get world prefix path.
		string tilePrefabPath = string.Empty;
		if ( tilePrefabPaths != null ) {
			tilePrefabPaths.TryGetValue (id, out tilePrefabPath);
		}
		string tilePrefabPathDefault = tilePrefabsDefault[id];

		for (int i = 0; i < tileDirectionsAsArray.Length; i++) {

			int goArrayIndex = (int)tileDirectionsAsArray [i];

			// Try to load world prefab.
			if (tilePrefabPath != string.Empty) {

				string path = string.Format ("{0}{1}", tilePrefabPath, tileDirectionsAsArray [i].ToString ());
				goArray [goArrayIndex] = (GameObject)Resources.Load (path, typeof(GameObject));
			}

			// If that fails, try to load Default.
			if (goArray[goArrayIndex] == null) {

				// Default path plus the direction name, e.g. Wall with _urdl loads
				// "DE_Default/Prefabs/wall_urdl".
				string path = string.Format ("{0}{1}", tilePrefabPathDefault, tileDirectionsAsArray [i].ToString ());
				goArray [goArrayIndex] = (GameObject)Resources.Load (path, typeof(GameObject));
			}

			// The direction is written onto the loaded prefab asset itself, so every copy
			// instantiated from it starts with that direction.
			if (goArray [goArrayIndex] != null) {

				TileBasic aTileBasic = goArray [goArrayIndex].GetComponent<TileBasic> ();
				aTileBasic.direction = tileDirectionsAsArray [i];
			}
		}

		return goArray;
	}

	// --------------------------------------------------------------------------------
	private GameObject[] _LoadTileSlantedAsset(TileId id, Dictionary<TileId, string> tilePrefabPaths) {
		// Slants have only these four corner orientations, and each is stored at the slot
		// MapTileDirectionToRampIndex gives it, so the array order is the reverse of this list.
		var orientations = new TileDirection[] {
			TileDirection._ur00,
			TileDirection._u00l,
			TileDirection._0rd0,
			TileDirection._00dl
		};

		var tileArray = new GameObject[orientations.Length];

		// Get prefix dir.

		string tilePrefabPath = string.Empty;
		if ( tilePrefabPaths != null ) {
			tilePrefabPaths.TryGetValue (id, out tilePrefabPath);
		}
		string tilePrefabPathDefault = tilePrefabsDefault[id];
	

		for (int i = 0; i < orientations.Length; i++) {

			int goArrayIndex = MapTileDirectionToRampIndex (orientations [i]);

			// Try to load world prefab.
			if (tilePrefabPath != string.Empty) {
								
				string path = string.Format ("{0}{1}", tilePrefabPath, orientations [i].ToString ());
				tileArray [goArrayIndex] = (GameObject)Resources.Load (path, typeof(GameObject));
			}
			
			// If that fails, try to load Default.
			if (tileArray [goArrayIndex] == null) {
				
				string path = string.Format ("{0}{1}", tilePrefabPathDefault, orientations [i].ToString ());
				tileArray [goArrayIndex] = (GameObject)Resources.Load (path, typeof(GameObject));
			}

			if (tileArray [goArrayIndex] != null) {

				TileBasic tbExit = tileArray [goArrayIndex].GetComponent<TileBasic> ();
				tbExit.direction = orientations [i];
			}

		}

		return tileArray;
	}

	// --------------------------------------------------------------------------------
	private IEnumerator _LoadCommonTileAssets(string world, LevelFlow caves) {
		// Yielding null resumes the coroutine on the next frame, so each load below gets a frame
		// of its own.
		WaitForSeconds wait  = null;
		asyncLoadInProgress = true;

		var tilePrefabPaths = caves.GetTilePrefabPaths();

		// Player.
		tilePrefabs = new Dictionary<TileId, GameObject>();
		tilePrefabs[TileId.Player] = _LoadTileAsset(TileId.Player, tilePrefabPaths);
		yield return wait;

		// Set Const Materials.

		Material[] overrides = new Material[10];
		int mat = 0;

		// Resources.Load returns the shared material asset, so the cave colours set below reach
		// every renderer that uses these materials. A material that fails to load makes the next
		// SetColor throw.
		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/DR_Dirt/Materials/DR_Particle");
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/DR_Dirt/Materials/DR_TileBack");
		overrides[mat].SetColor("_BackColor", caves.backColor);
		overrides[mat].SetColor("_DepthColor", caves.backdepthColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/DR_Dirt/Materials/DR_TileFront");
		overrides[mat].SetColor("_DirtColor", caves.dirtColor);
		overrides[mat].SetColor("_RockColor", caves.rockColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/DR_Dirt/Materials/DR_TileSide");
		overrides[mat].SetColor("_DirtColor", caves.dirtColor);
		overrides[mat].SetColor("_RockColor", caves.rockColor);
		overrides[mat].SetColor("_DepthColor", caves.depthColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/DR_Dirt/Materials/DR_TileFloor");
		overrides[mat].SetColor("_DirtColor", caves.dirtColor);
		overrides[mat].SetColor("_DepthColor", caves.depthColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/BR_Bedrock/Materials/BR_Front");
		overrides[mat].SetColor("_RockColor", caves.rockColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/BR_Bedrock/Materials/BR_Slant");
		overrides[mat].SetColor("_RockColor", caves.rockColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/BR_Bedrock/Materials/BR_SlantSide");
		overrides[mat].SetColor("_RockColor", caves.rockColor);
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/RO_Rock/Materials/RO_Tile");
		overrides[mat].SetColor("_DirtColor", caves.dirtColor);
		overrides[mat].SetColor("_RockColor", caves.rockColor);		
		++mat;

		overrides[mat] = Resources.Load<Material>("DE_Default/Level Objects/BR_Bedrock/Materials/BR_Flat");
		overrides[mat].SetColor("_RockColor", caves.rockColor);
		++mat;

		// Dirt.
		tilePrefabs[TileId.Dirt] = _LoadTileAsset(TileId.Dirt, tilePrefabPaths);
		yield return wait;

		// Empty.
		tilePrefabsEmpty = _LoadTileDirectionalAsset(TileId.Empty, tilePrefabPaths);
		yield return wait;

		// Wall.
		tilePrefabsWall = _LoadTileDirectionalAsset(TileId.Wall, tilePrefabPaths);
		yield return wait;

		// Slant.
		tilePrefabsSlant = _LoadTileSlantedAsset(TileId.Slant, tilePrefabPaths);
		yield return wait;

		// Only drops this local array; the colours already written stay on the material assets.
		overrides = null;

		// Wall_Destruct.
		tilePrefabs[TileId.Wall_Destruct] = _LoadTileAsset(TileId.Wall_Destruct, tilePrefabPaths);
		yield return wait;

		// End.
		tilePrefabs[TileId.End] = _LoadTileAsset(TileId.End, tilePrefabPaths);
		yield return wait;

		// EndClosed.
		tilePrefabs[TileId.EndClosed ] = _LoadTileAsset( TileId.EndClosed, tilePrefabPaths);
		yield return wait;

		// Boulder
		tilePrefabs[ TileId.Boulder ] = _LoadTileAsset( TileId.Boulder, tilePrefabPaths);
		yield return wait;

		// BoulderUnpushable.
		tilePrefabs[TileId.BoulderUnpushable] = _LoadTileAsset(TileId.BoulderUnpushable, tilePrefabPaths);
		yield return wait;

		// Token.
		tilePrefabs[TileId.Token] = _LoadTileAsset(TileId.Token, tilePrefabPaths);
		yield return wait;

		// DynamiteStick.
		tilePrefabs[TileId.DynamiteStick] = _LoadTileAsset(TileId.DynamiteStick, tilePrefabPaths);
		yield return wait;

		// JadeDragonBody
		tilePrefabs[TileId.JadeDragonBody] = _LoadTileAsset(TileId.JadeDragonBody, tilePrefabPaths);
		yield return wait;

		// Decorations.
		decorations = Decorations.Load ();

		asyncLoadInProgress = false;
	}

	// --------------------------------------------------------------------------------
	private void _LoadLevelTileAssets(TileGrid grid, Dictionary<TileId, string> tilePrefabPaths) {

		// Scans every cell but loads each distinct TileId only once, e.g. a 20x10 grid using three
		// tile kinds does 200 lookups and at most three loads.
		for (int x = 0; x < grid.width; ++x) {
			for (int y = 0; y < grid.height; ++y) {
				// In order to avoid unnecessary dynamic loads, we use a dictionary to store prefabs that we already
				// know of. What is of note here is that we don't need to find a way to remove any tileprefabs from
				// our dictionary, because if the tile is no longer in use, no call to CreateTile will be invoked
				// using this tileprefab, so therefore it won't stay in memory.
				TileId tileId = grid.GetTile (new IntVector2 (x, y));
				if (!tilePrefabs.ContainsKey (tileId)) {
					tilePrefabs [tileId] = _LoadTileAsset (tileId, tilePrefabPaths);

				}
			}
		}
	}

	// --------------------------------------------------------------------------------
	private void _UnloadAllTileAssets() {
		// EmptyType
		if (tilePrefabsEmpty != null) {
			for ( int i = 0; i < tilePrefabsEmpty.Length; ++i ) {
				tilePrefabsEmpty[i] = null;
			}
		}
		tilePrefabsEmpty = null;

		// WallType
		if (tilePrefabsWall != null) {
			for ( int i = 0; i < tilePrefabsWall.Length; ++i ) {
				tilePrefabsWall[i] = null;
			}
		}
		tilePrefabsWall = null;

		// SlantedType
		if (tilePrefabsSlant != null) {
			for ( int i = 0; i < tilePrefabsSlant.Length; ++i ) {
				tilePrefabsSlant[i] = null;
			}
		}
		tilePrefabsSlant = null;

		if (tilePrefabs != null) {

			foreach ( TileId tileId in Enum.GetValues(typeof(TileId)) ) {
				if (tilePrefabs.ContainsKey (tileId) == true && tilePrefabs [tileId] != null) {
					tilePrefabs [tileId] = null;
				}
			}

			tilePrefabs = null;
		}

		Resources.UnloadUnusedAssets ();
	}

	// --------------------------------------------------------------------------------
	private IEnumerator _LoadTileDecorationAssets(sKeyValuePair<int, string>[] decorationPrefabPaths) {
		WaitForSeconds wait  = null;
		if (decorationPrefabPaths == null || decorationPrefabPaths.Length == 0) {
			decorationPrefabs = null;
			yield return true;
			yield break;
		}

		asyncLoadInProgress = true;
		// The array length equals the pair count while slots come from each Key, so keys must lie
		// in 0..Length-1. For example, two pairs keyed 0 and 2 would index past the end; negative
		// keys are skipped.
		decorationPrefabs = new GameObject[decorationPrefabPaths.Length];
		for (int i = 0; i < decorationPrefabPaths.Length; ++i) {
			int index = decorationPrefabPaths[i].Key;
			string path = decorationPrefabPaths[i].Value;

			if (index < 0) {
				continue;
			}

			decorationPrefabs[index] = Resources.Load (path, typeof(GameObject)) as GameObject;
			yield return wait;
		}
		asyncLoadInProgress = false;
	}

	// --------------------------------------------------------------------------------
	private void _UnloadAllDecorationAssets() {
		if (decorationPrefabs != null) {
			for ( int i = 0; i < decorationPrefabs.Length; ++i ) {
				decorationPrefabs[i] = null;
			}
		}
		decorationPrefabs = null;
		
		Resources.UnloadUnusedAssets ();
	}



	// --------------------------------------------------------------------------------
	/// <summary>
	/// Create TileBasic and refine it.
	/// </summary>
	/// <param name="controller">Controller.</param>
	/// <param name="cellPos">Cell position.</param>
	/// <param name="tileId">Tile identifier.</param>
	/// <param name="tileDir">Tile direction.</param>
	public static TileBasic CreateTile(GameController controller, IntVector2 cellPos, TileId tileId, TileDirection tileDir = TileDirection._urdl) {
		Vector3 position = new Vector3((float)cellPos.x, (float)cellPos.y, 0f);
		GameObject go = null;
		// These ground tiles are placed 0.5 further along z than the cell position used for the
		// other tiles.
		if (tileId == TileId.Empty)
		{
			// _urdl, the default direction, reads slot 16 of the Empty array; other directions
			// read the slot at their cast value.
			if (tileDir == TileDirection._urdl)
				go = (GameObject)Instantiate (instance.tilePrefabsEmpty[16], position + Vector3.forward * 0.5f, Quaternion.identity);
			else
				go = (GameObject)Instantiate (instance.tilePrefabsEmpty[(int)tileDir], position + Vector3.forward * 0.5f, Quaternion.identity);
		}
		else if (tileId == TileId.Wall)
		{
			go = (GameObject)Instantiate (instance.tilePrefabsWall[(int)tileDir], position + Vector3.forward * 0.5f, Quaternion.identity);
		}
		else if (tileId == TileId.Slant) {
			int rampIndex = MapTileDirectionToRampIndex( tileDir );
			go = (GameObject)Instantiate (instance.tilePrefabsSlant[rampIndex], position + Vector3.forward * 0.5f, Quaternion.identity);
		}
			
		else if (tileId == TileId.Dirt || tileId == TileId.End || tileId == TileId.EndClosed || tileId == TileId.Wall_Destruct) {
			go = (GameObject)Instantiate (instance.tilePrefabs[tileId], position + Vector3.forward * 0.5f, Quaternion.identity);
		}
		else if (tileId == TileId.Diamond_Red || tileId == TileId.Diamond_Blue || tileId == TileId.Diamond_Green || tileId == TileId.Diamond_Yellow) {
			// All four diamond colours share one pool key and are tinted after they are fetched.
			// Renderer.material gives that renderer its own material copy, so tinting one diamond
			// leaves the others unchanged.
			go = ObjectPool.Instance.GetObjectForType("diamondTile", false);
			go.transform.position = position;
			MeshRenderer mr = go.GetComponentInChildren<MeshRenderer>();

			if(tileId == TileId.Diamond_Blue)
				mr.GetComponent<Renderer>().material.color = new Color(0.8f, 0.84f, 0.85f, 1.0f);
			else if(tileId == TileId.Diamond_Green)
				mr.GetComponent<Renderer>().material.color = new Color(0f, 0.5f, 0f, 1f);
			else if(tileId == TileId.Diamond_Red)
				mr.GetComponent<Renderer>().material.color = new Color(1f, 0f, 0f, 1f);
			else if(tileId == TileId.Diamond_Yellow)
				mr.GetComponent<Renderer>().material.color = new Color(1f, 0.8f, 0.2f, 1f);
		}
		else
		{
			// Ids not loaded yet are loaded here from their default path only, since null is
			// passed for world paths.
			if(!instance.tilePrefabs.ContainsKey(tileId))
			{
				instance.tilePrefabs[tileId] = instance._LoadTileAsset(tileId, null);
			}
			
			// The pool is keyed by prefab name; pooled objects are fetched and moved, and all
			// others are instantiated fresh.
			if (ObjectPool.Instance.IsPooled(instance.tilePrefabs[tileId].name))
			{
				go = ObjectPool.Instance.GetObjectForType(instance.tilePrefabs[tileId].name, false);
				go.transform.position = position;
			}
			else
				go = (GameObject)Instantiate (instance.tilePrefabs[tileId], position, Quaternion.identity);
		}

		// Every path above must produce an object carrying TileBasic, or the next line throws.
		TileBasic tileBasic = go.GetComponent<TileBasic>();
		tileBasic.tileType = tileId;
		tileBasic.controller = controller;
		tileBasic.refine = true;

		// Dynamic tiles need a TileDynamic component and are registered with the controller; the
		// rest only record their cell.
		if (TileTypeIsDynamic (tileId)) {
			var tileDynamic = go.GetComponent<TileDynamic> ();
			tileDynamic.InitializeGridPosition (cellPos);
			controller.RegisterDynamicTile (tileDynamic);
		} else {
			tileBasic.InitializeGridPosition (cellPos);
		}

		return tileBasic;
	}

	// --------------------------------------------------------------------------------
	public static GameObject CreateDecoration(IntVector2 cellPos, int decorationIndex, Vector3 scale) {
		if (instance.decorationPrefabs != null && instance.decorationPrefabs.Length > 0) {
			// Just clamp the index for safety. The decoration tool in the editor is what assigns the indices initially.
			int index = Mathf.Clamp(decorationIndex, 0, instance.decorationPrefabs.Length - 1);

			Vector3 position = new Vector3((float)cellPos.x, (float)cellPos.y, 0f);
			if (null != instance.decorationPrefabs [index]) {
				GameObject go = (GameObject)Instantiate(instance.decorationPrefabs[index], position,  instance.decorationPrefabs[index].transform.localRotation);
				if (go != null) {
					// Record cell position, since that's the only way we query for decorations that live in a coordinate.
					TileDecoration tileDec = go.GetComponent<TileDecoration>();
					tileDec.InitializeGridPosition(cellPos);

					// Because we store the decoration colors as layered values, we need to set the 3D transform,
					// since the UV stuff is done with shader properties.
					go.transform.localScale = scale;

					// The local positions also need to be adjusted.
					Transform[] transforms = go.gameObject.GetComponentsInChildren<Transform>();
					for (int i = 0; i < transforms.Length; ++i) {
						if (transforms[i] != go.transform) {
							Vector3 oldPos = transforms[i].localPosition;
							// Each child's local offset is divided by the root scale so its world
							// offset is unchanged, e.g. a child at x=1 under scale x=2 becomes
							// 0.5, still one unit out. All scale components must be nonzero.
							Vector3 newPos = new Vector3(oldPos.x / scale.x, oldPos.y / scale.y, oldPos.z / scale.z);
							transforms[i].localPosition = newPos;
						}
					}

					return go;
				}

			}
		}

		return null;
	}

	// --------------------------------------------------------------------------------
	public static bool TileTypeIsDynamic(TileId tileId) {
		switch (tileId) {
		case TileId.FireFly:
		case TileId.OniDemonVertical:
		case TileId.ButterFly:
		case TileId.JadeDragon:
		case TileId.JadeDragonBody:
		case TileId.OniDemon:
		case TileId.Sumo:
		case TileId.Amoeba:
		case TileId.AmoebaBody:
		case TileId.Miasma:
		case TileId.Bat:
		case TileId.Ghost:
		case TileId.GhostSpawn: //-- Ghost Generator
			return true;

		case TileId.Boulder:
		case TileId.BoulderUnpushable:
		case TileId.Diamond_Blue:
		case TileId.Diamond_Yellow:
		case TileId.Diamond_Green:
		case TileId.Diamond_Red:
		case TileId.StopTime:
		case TileId.Score2x:
		case TileId.Dynamite:
		case TileId.TutorialTrigger:
		case TileId.Stamina:
		case TileId.PhysicalCoupon:
		case TileId.Teleport_Blue:
		case TileId.Token:
		case TileId.DynamiteStick:
		case TileId.MagicWall:
		case TileId.Teleport_Red:
		case TileId.Player:
			return true;

		default:
			return false;
		}
	}


	// --------------------------------------------------------------------------------
	private static int MapTileDirectionToRampIndex(TileDirection direction)
	{
		
		// Ramp slots are _00dl, _0rd0, _u00l and _ur00 at 0 to 3. Any other direction maps to 0
		// and so shares _00dl's prefab.
		int index = 0;
		switch (direction) {
			case TileDirection._00dl: index = 0; break;
			case TileDirection._0rd0: index = 1; break;
			case TileDirection._u00l: index = 2; break;
			case TileDirection._ur00: index = 3; break;
			default: index = 0; break;
		}

		return index;
	}
}
