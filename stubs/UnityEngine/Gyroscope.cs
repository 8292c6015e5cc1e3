// Stand-in for Unity's Gyroscope: the device attitude, which the host sets.
namespace UnityEngine
{
	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;

		/// <summary>
		/// Set once the host has given the device an attitude.
		/// </summary>
		public bool hasReading;

		public void SetAttitude(Quaternion value)
		{
			attitude = value;
			hasReading = true;
		}
	}
}
