// Stand-in for Unity's Physics: rays and sphere casts against the box and sphere colliders of
// active objects, nearest first; the layer mask is read against gameObject.layer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		// Every layer but "Ignore Raycast".
		const int DefaultLayers = ~(1 << 2);

		public static bool Raycast(Ray ray) { return Raycast(ray, Mathf.Infinity); }
		public static bool Raycast(Ray ray, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultLayers)
		{
			RaycastHit[] hits = Cast(ray, 0, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, 0, Mathf.Infinity, DefaultLayers); }

		public static RaycastHit[] SphereCastAll(Ray ray, float radius) { return Cast(ray, radius, Mathf.Infinity, DefaultLayers); }

		static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c.Intersect(ray, radius);
				// A box containing the ray's origin counts as a hit at distance 0; Unity reports
				// no such hit.
				if (d >= 0 && d <= maxDistance)
					hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
			}
			// Nearest first, unlike Unity, where RaycastAll and SphereCastAll return hits in no
			// set order.
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
