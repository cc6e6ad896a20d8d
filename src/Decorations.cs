/*
 * Loads the decorations list from a fixed text resource, each entry pairing an int key with a
 * string path.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

[Serializable]
public sealed class Decorations {
	public sKeyValuePair<int, string>[] decorationPrefabPaths;
	
	public Decorations() {}
	
	// Load decorations
	public static Decorations Load() {
		string decorationsPath = "Game/Decorations.txt";
		Decorations decs = ResourceManager.DeserializeFromTextFile<Decorations>(decorationsPath);
		
		return decs;
	}
}
