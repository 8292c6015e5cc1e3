// Stand-in for Unity's Ray.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			mDirection = direction.normalized;
		}

		public Vector3 origin;
		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

		public Vector3 GetPoint(float distance) { return origin + mDirection * distance; }
	}
}
