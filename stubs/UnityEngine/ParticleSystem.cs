// Stand-in for Unity's ParticleSystem: Play and Clear are recorded; nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Clear() { }
	}
}
