// Stand-in for Unity's Animation: plays its clip of length seconds each time its object becomes
// active, as an animation that plays automatically does.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public float length = 1;
		[System.NonSerialized]
		float start = float.NegativeInfinity;

		public bool isPlaying { get { return isActiveAndEnabled && Time.time < start + length; } }

		void OnEnable() { start = Time.time; }
	}
}
