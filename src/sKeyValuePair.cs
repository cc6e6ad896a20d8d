using System;

[Serializable]
public class sKeyValuePair<K, V>
{
	public K Key;
	public V Value;

	public sKeyValuePair() {}

	public sKeyValuePair(K key, V value)
	{
		Key = key;
		Value = value;
	}
}
