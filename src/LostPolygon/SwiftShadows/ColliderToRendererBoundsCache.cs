/*
 * Caches the world-space bounds of the Renderer on a collider's GameObject, keyed by that
 * collider, so repeated lookups skip the component search. Entries are never refreshed, so bounds
 * stay as they were at first lookup until Clear empties the cache.
 */
using LostPolygon.SwiftShadows.Internal;
using UnityEngine;

namespace LostPolygon.SwiftShadows {
	public class ColliderToRendererBoundsCache {
		private readonly ExposedDictionary<Collider, Bounds> _map = new ExposedDictionary<Collider, Bounds>(new ColliderEqualityComparer());

		public ColliderToRendererBoundsCache() {}

		public bool GetRendererBoundsFromCollider(Collider collider, out Bounds bounds) {
			// On a miss, a collider with no Renderer returns false and is not stored, so every
			// later call for it searches again.
			if (!_map.TryGetValue(collider, out bounds)) {
				var renderer = collider.GetComponent<Renderer>();
				if (renderer == null) return false;

				bounds = renderer.bounds;
				_map.Add(collider, bounds);
			}

			return true;
		}

		public void Clear() {
			_map.Clear();
		}

		//noinspection RedundantNameQualifier
		private sealed class ColliderEqualityComparer : System.Collections.Generic.IEqualityComparer<Collider> {
			public bool Equals(Collider x, Collider y) {
				return true;
			}

			public int GetHashCode(Collider obj) {
				// Entries are hashed by the collider's Unity instance ID.
				return obj.GetInstanceID();
			}
		}
	}
}
