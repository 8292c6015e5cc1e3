using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// What a person would see of an object: the camera that shows it, whether it is on the screen,
/// and whether a touch on it would reach it.
/// </summary>
static class View
{
	public static Vector3 Center(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null) return go.transform.TransformPoint(box.center);
		SphereCollider sphere = go.GetComponent<SphereCollider>();
		if (sphere != null) return go.transform.TransformPoint(sphere.center);
		return go.transform.position;
	}

	static bool OnScreen(Vector3 p) { return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height; }

	/// <summary>
	/// The UI camera for what lies under the UI root; otherwise the enabled world camera drawn on
	/// top, when the object is on its screen. Null when none shows it.
	/// </summary>
	public static Camera CameraFor(GameObject go)
	{
		Camera ui = UICamera.mainCamera;
		Camera cam = go.GetComponentInParent<UIRoot>() != null ? ui : Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>()
			.Where(c => c != ui && c.enabled).OrderByDescending(c => c.depth).FirstOrDefault();
		return cam != null && OnScreen(cam.WorldToScreenPoint(Center(go))) ? cam : null;
	}

	public static bool Shown(GameObject go)
	{
		if (!go.activeInHierarchy || CameraFor(go) == null) return false;
		UIWidget widget = go.GetComponent<UIWidget>();
		Renderer renderer = go.GetComponent<Renderer>();
		return (widget == null || (widget.enabled && widget.alpha > 0.01f)) && (renderer == null || renderer.enabled);
	}

	/// <summary>
	/// True when a touch at the object's point would meet its collider first, and, for a thing
	/// in the world, no UI on the way.
	/// </summary>
	public static bool CanTap(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		if (collider == null || !collider.enabled || !go.activeInHierarchy || go.layer == LayerMask.NameToLayer("Map")) return false;
		Camera cam = CameraFor(go);
		if (cam == null) return false;
		Vector3 point = cam.WorldToScreenPoint(Center(go));
		RaycastHit hit;
		if (cam != UICamera.mainCamera && UICamera.mainCamera != null && Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(point))) return false;
		return Physics.Raycast(cam.ScreenPointToRay(point), out hit) && hit.collider == collider;
	}

	/// <summary>
	/// A label's text without NGUI's colour codes, on one line.
	/// </summary>
	public static string Plain(string text)
	{
		return Regex.Replace(text, @"\[[0-9a-fA-F]{6}\]|\[-\]", string.Empty).Replace("\n", " / ");
	}
}
