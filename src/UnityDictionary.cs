using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dictionary the engine can serialize: the pairs are kept in two lists for the serializer and
/// rebuilt into the dictionary after loading.
/// </summary>
[System.Serializable]
public class UnityDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField]
	List<TKey> keys = new List<TKey>();
	[SerializeField]
	List<TValue> values = new List<TValue>();

	public void OnBeforeSerialize()
	{
		keys.Clear();
		values.Clear();
		foreach (KeyValuePair<TKey, TValue> pair in this)
		{
			keys.Add(pair.Key);
			values.Add(pair.Value);
		}
	}

	public void OnAfterDeserialize()
	{
		Clear();
		for (int i = 0; i < keys.Count; i++)
		{
			this[keys[i]] = values[i];
		}
	}
}
