using UnityEngine;

/// <summary>
/// Small helpers the scripts call as members: a copy with one part changed, a layer for a whole
/// hierarchy, and exact membership in a string array.
/// </summary>
public static class ExtensionMethods
{
	public static Vector3 WithX(this Vector3 v, float x) { v.x = x; return v; }
	public static Vector3 WithY(this Vector3 v, float y) { v.y = y; return v; }
	public static Vector3 WithZ(this Vector3 v, float z) { v.z = z; return v; }

	public static Color WithAlpha(this Color c, float a) { c.a = a; return c; }
	public static Color WithRed(this Color c, float r) { c.r = r; return c; }
	public static Color WithGreen(this Color c, float g) { c.g = g; return c; }
	public static Color WithBlue(this Color c, float b) { c.b = b; return c; }

	/// <summary>
	/// Sets the layer on the object and on everything under it.
	/// </summary>
	public static void SetLayerRecursively(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			child.gameObject.SetLayerRecursively(layer);
	}

	/// <summary>
	/// True when the array holds exactly this string; case counts.
	/// </summary>
	public static bool HasString(this string[] array, string value)
	{
		return System.Array.IndexOf(array, value) >= 0;
	}
}
