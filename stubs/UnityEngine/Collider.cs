// Stand-in for Unity's Collider: only enabled colliders on active objects are hit.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;

		/// <summary>
		/// The distance along the ray where it enters this collider, grown by radius (a sphere
		/// cast), or a negative number for a miss.
		/// </summary>
		internal abstract float Intersect(Ray ray, float radius);
	}
}
