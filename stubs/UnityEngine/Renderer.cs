// Stand-in for Unity's Renderer: reading material or materials gives this renderer its own copies,
// so the shared ones stay as they are. Nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		[System.NonSerialized]
		bool instanced;

		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }

		public Material material { get { return materials[0]; } set { sharedMaterials[0] = value; } }

		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					instanced = true;
					for (int i = 0; i < sharedMaterials.Length; i++) sharedMaterials[i] = new Material(sharedMaterials[i]);
				}
				return sharedMaterials;
			}
		}
	}
}
