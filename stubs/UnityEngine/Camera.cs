// Stand-in for Unity's Camera: perspective (vertical fieldOfView) and orthographic
// (orthographicSize) rays and projections over Screen's size. Camera.main is the enabled camera
// tagged "MainCamera". Nothing is drawn; depth only says which camera would draw over another.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		float aspect { get { return Screen.width / (float)Screen.height; } }

		// The half height of the view one unit in front of the camera (perspective).
		float tanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float nx = pos.x / Screen.width * 2 - 1, ny = pos.y / Screen.height * 2 - 1;
			Transform t = transform;
			if (orthographic)
			{
				Vector3 origin = t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize);
				return new Ray(origin, t.forward);
			}
			Vector3 dir = t.forward + t.right * (nx * tanHalf * aspect) + t.up * (ny * tanHalf);
			return new Ray(t.position, dir);
		}

		/// <summary>
		/// Pixels from the bottom left, and the distance in front of the camera as z.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float hx, hy;
			if (orthographic)
			{
				hx = orthographicSize * aspect;
				hy = orthographicSize;
			}
			else
			{
				float depth = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
				hx = tanHalf * aspect * depth;
				hy = tanHalf * depth;
			}
			return new Vector3((local.x / hx + 1) / 2 * Screen.width, (local.y / hy + 1) / 2 * Screen.height, local.z);
		}

		/// <summary>
		/// The point at pos.z in front of the camera under the pixel pos.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 pos)
		{
			Ray ray = ScreenPointToRay(pos);
			if (orthographic) return ray.origin + transform.forward * pos.z;
			float along = Vector3.Dot(ray.direction, transform.forward);
			return ray.origin + ray.direction * (pos.z / along);
		}
	}
}
