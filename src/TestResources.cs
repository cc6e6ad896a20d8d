/*
 * Draws four IMGUI buttons for loading and unloading assets by hand. One pair loads a single
 * prefab through Resources and instantiates it. The other pair loads decorations through TileTypes
 * and instantiates the first decoration prefab. Both pairs share the instance field, so each load
 * replaces the previous reference.
 */
using UnityEngine;


public sealed class TestResources : MonoBehaviour {
	
	private GameObject prefab = null;
	private GameObject instance = null;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		if( GUI.Button( new Rect( 100, 100, 200, 100 ), "LOAD SINGLE" ) )
		{
			prefab = Resources.Load( "DE_Default/Prefabs/Decorations/Fungus/BD_fungus_mid_01" ) as GameObject;
			instance = GameObject.Instantiate( prefab ) as GameObject;
		}
		if( GUI.Button( new Rect( 100, 200, 200, 100 ), "UNLOAD SINGLE" ) )
		{
			Destroy( instance );
			instance = null;
			prefab = null;
			// Clearing prefab first drops this script's reference to the asset, so
			// UnloadUnusedAssets can release it.
			Resources.UnloadUnusedAssets();
		}
		
		if( GUI.Button( new Rect( 100, 300, 200, 100 ), "LOAD DECORATIONS" ) )
		{
			TileTypes.decorations = Decorations.Load();
			TileTypes.LoadTileDecorationAssets();
			// A failed check is logged and nothing is instantiated.
			if( TileTypes.instance == null ) Debug.Log( "ERROR 1" );
			else if( TileTypes.decorations == null ) Debug.Log( "ERROR 1.5" );
			else if( TileTypes.instance.decorationPrefabs == null ) Debug.Log( "ERROR 2" );
			else if( TileTypes.instance.decorationPrefabs[0] == null ) Debug.Log( "ERROR 3" );
			else
			{
				// Reached only when all four checks above pass.
				instance = GameObject.Instantiate( TileTypes.instance.decorationPrefabs[0] ) as GameObject;
				if( instance == null ) Debug.Log( "ERROR 4" );
			}
		}
		if( GUI.Button( new Rect( 100, 400, 200, 100 ), "UNLOAD DECORATIONS" ) )
		{
			Destroy( instance );
			instance = null;
			
			// Drops the TileTypes decoration assets before the unused-asset sweep, so that sweep
			// can release them.
			TileTypes.UnloadAllDecorationAssets();
			Resources.UnloadUnusedAssets();
		}
	}
}
