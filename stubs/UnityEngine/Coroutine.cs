// Stand-in for Unity's Coroutine: what StartCoroutine returns and a coroutine may wait on.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object current;
		internal int frame;
		internal float resumeTime;
	}
}
