// Stand-in for Unity's SphereCollider: a sphere about center, scaled by the largest axis.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override float Intersect(Ray ray, float extra)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) + extra;
			Vector3 c = transform.TransformPoint(center);
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = oc.sqrMagnitude - r * r;
			if (q > 0 && b > 0) return -1;
			float disc = b * b - q;
			if (disc < 0) return -1;
			// An origin inside the sphere hits at distance 0; Unity's raycasts skip such
			// colliders.
			return Math.Max(0, -b - (float)Math.Sqrt(disc));
		}
	}
}
