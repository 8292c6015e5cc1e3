// Stand-in for Unity's AsyncOperation: a level load or asset request that a coroutine waits on.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal int frames;

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
