// Stand-in for Swift Shadows' internals (LostPolygon.SwiftShadows.Internal: a dictionary type of the asset): a plain hash map with the given key comparer.
using System.Collections.Generic;

namespace LostPolygon.SwiftShadows.Internal
{
	public class ExposedDictionary<TKey, TValue>
	{
		readonly Dictionary<TKey, TValue> m_Map;

		public ExposedDictionary(IEqualityComparer<TKey> comparer) { m_Map = new Dictionary<TKey, TValue>(comparer); }

		public bool TryGetValue(TKey key, out TValue value) { return m_Map.TryGetValue(key, out value); }

		public void Add(TKey key, TValue value) { m_Map.Add(key, value); }

		public void Clear() { m_Map.Clear(); }
	}
}
