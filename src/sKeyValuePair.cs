/*
 * Pairs a key with a value in two public fields, marked serializable.
 */
using System;

[Serializable]
public class sKeyValuePair<K, V>
{
	public K Key;
	public V Value;
}
