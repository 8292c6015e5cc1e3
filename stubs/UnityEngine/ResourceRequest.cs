// Stand-in for Unity's ResourceRequest: Resources.LoadAsync answers at once.
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
