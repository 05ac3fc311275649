using System.Collections.Generic;

/// <summary>
/// Values by key for the drag bookkeeping of the screens: Add sets, the indexer reads and sets
/// (a missing key reads as the default: the ranking screen reads it for every element released),
/// Del removes and gives back what was kept.
/// </summary>
public class KvList<K, V> {

	private Dictionary<K, V> dict = new Dictionary<K, V>();

	public V this[K key] {
		get { V val; return dict.TryGetValue(key, out val) ? val : default(V); }
		set { dict[key] = value; }
	}

	public void Add(K key, V val) {
		dict[key] = val;
	}

	/// <summary>Removes key; gives its value, or the default when it was not kept.</summary>
	public V Del(K key) {
		V val;
		if (!dict.TryGetValue(key, out val)) return default(V);
		dict.Remove(key);
		return val;
	}

} // KvList
