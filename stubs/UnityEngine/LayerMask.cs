// Stand-in for Unity's LayerMask: layer names as the project's settings give them; the host
// names the project's own layers.
namespace UnityEngine
{
	public struct LayerMask
	{
		public static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
		}

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
	}
}
