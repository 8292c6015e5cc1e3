// Stand-in for Unity's BoxCollider: a box of size about center, in the object's world pose.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override float Intersect(Ray ray, float radius)
		{
			// Into the box's own space, where it is an axis-aligned box; a flat box still catches
			// the ray that crosses its plane.
			Transform t = transform;
			Vector3 scale = t.lossyScale;
			Quaternion inverse = Quaternion.Inverse(t.rotation);
			Vector3 o = inverse * (ray.origin - t.position);
			Vector3 d = inverse * ray.direction;
			o = new Vector3(Div(o.x, scale.x), Div(o.y, scale.y), Div(o.z, scale.z));
			d = new Vector3(Div(d.x, scale.x), Div(d.y, scale.y), Div(d.z, scale.z));
			Vector3 half = size / 2 + new Vector3(Div(radius, scale.x), Div(radius, scale.y), Div(radius, scale.z));
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = Get(o, axis) - Get(center, axis), da = Get(d, axis), h = Math.Abs(Get(half, axis));
				if (Math.Abs(da) < 1e-12f)
				{
					if (Math.Abs(oa) > h) return -1;
					continue;
				}
				float t1 = (-h - oa) / da, t2 = (h - oa) / da;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return -1;
			float hit = Math.Max(near, 0);
			// Back to a world distance.
			Vector3 local = o + d * hit;
			Vector3 world = t.position + t.rotation * Vector3.Scale(scale, local);
			return Vector3.Distance(ray.origin, world);
		}

		static float Div(float a, float b) { return Math.Abs(b) < 1e-12f ? a * 1e12f : a / b; }
		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}
}
