using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools objects by prefab name; pooled objects must keep their prefab's name to be found again.
/// </summary>
public class ObjectPool : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last pool to wake becomes the shared instance.
	/// </summary>
	public static ObjectPool Instance = null;
	public GameObject[] objectPrefabs;
	public List<GameObject>[] pooledObjects;
	public int[] amountToBuffer;
    public int defaultBufferAmount = 3;

    protected GameObject containerObject;
	
	void Awake() {
		Instance = this;
	}
	
	void Start () {
        containerObject = new GameObject("ObjectPool");
        pooledObjects = new List<GameObject>[objectPrefabs.Length];
		int i = 0;
		foreach(GameObject prefab in objectPrefabs) {
			pooledObjects[i] = new List<GameObject>();
			
			int bufferAmount;
			// Prefabs beyond the end of amountToBuffer get defaultBufferAmount copies each.
			if(i < amountToBuffer.Length) {
                bufferAmount = amountToBuffer[i];
            }
            else {
                bufferAmount = defaultBufferAmount;
            }
            for (int n = 0; n < bufferAmount; n++ )
            {
                GameObject newObj = Instantiate(prefab) as GameObject;
                // The name is reset because Instantiate adds "(Clone)" to it, and pool lookups
                // match on name.
                newObj.name = prefab.name;
                PoolObject(newObj);
            }
            i++;
		}
    }
	

	/// <summary>
	/// Takes the oldest pooled object first; when the pool is empty this returns null if onlyPooled
	/// is true, otherwise a new instance.
	/// </summary>
	public GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
        for(int i = 0; i < objectPrefabs.Length; i++) {
			// Loop throught the object prefabs to find the right one.
			GameObject prefab = objectPrefabs[i];
            if (prefab.name == objectType)
            {
				// See if we have one already pooled
				if(pooledObjects[i].Count > 0) {
					// Grab the first object in the pool, remove it, then activate And return
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					pooledObject.transform.parent = null;
					pooledObject.SetActive(true);
					return pooledObject;
				}
				else if(onlyPooled == false) {
					// If we don't have one pooled already then create one as a last result
					GameObject newObject = Instantiate(prefab) as GameObject;
                    newObject.name = prefab.name;
					return newObject;
				}
				// This shouldn't happen unless we have no objects in the pool AND onlyPooled is true
				break;				
			}
		}	
		return null;
	}

	public void PoolObject(GameObject obj) {
		if(obj == null) {
			return; // Why would we pool a null object?
		}
		for(int i = 0; i < objectPrefabs.Length; i++) {
			if(objectPrefabs[i].name == obj.name) {
				obj.SetActive(false);
				obj.transform.parent = containerObject.transform;
				// Objects with no matching prefab name are neither disabled nor kept.
				pooledObjects[i].Add(obj);
				return;
			}
		}
		// We shoudln't get here, that means we tried to pool something we didn't have a prefab for.
	}
	
	public void DebugPrintPoolSizes() {
	}
	
	/// <summary>
	/// Checks only whether a prefab with this name exists, not whether any objects are free.
	/// </summary>
	public bool IsPooled(string name) {
		for(int i = 0; i < objectPrefabs.Length; i++) 
			if(objectPrefabs[i].name == name)
				return true;
		return false;
	}
}
