// Stand-in for Unity's Light: only its enabled state matters here.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
