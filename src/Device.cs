/*
 * Classifies the running platform once in Awake by substring checks on the operating system
 * string, storing a display name and whether controls are touch-based.
 */
using System;

using UnityEngine;

public sealed class Device : MonoBehaviour {

    private string platformName;
    public bool isTouchedControl = false;

    /// <summary>
    /// Checks run in order and the first match wins; on any other system platformName stays null
    /// and isTouchedControl keeps its false default.
    /// </summary>
    void Awake() {
        if (SystemInfo.operatingSystem.Contains("Windows"))
        {
            if (SystemInfo.operatingSystem.Contains("64bit"))
            {
                platformName = "Win 64bit";
            }
            else 
            {
                platformName = "Win 32bit";
            }
			isTouchedControl = false;
        }
        else if (SystemInfo.operatingSystem.Contains("Mac"))
        {
            platformName = "Mac";
			isTouchedControl = false;
        }
        else if (SystemInfo.operatingSystem.Contains("Android"))
        {
            platformName = "Android";
			isTouchedControl = true;
        }
		else if (SystemInfo.operatingSystem.Contains("iPhone"))
        {
            platformName = "iOS";
			isTouchedControl = true;
        }
	}

	// Use this for initialization
	void Start () {	 
	}
	
	// Update is called once per frame
	void Update () {	
	}

    /// <summary>
    /// Null before Awake runs.
    /// </summary>
    public string PlatformName
    {
        get
        {
            return platformName;
        }
    }

    void OnDestroy()
    {
    
    }
}
