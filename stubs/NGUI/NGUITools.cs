// Stand-in for NGUI's NGUITools (UI library): a one-shot sound and a collider fitted to a widget.
using UnityEngine;

public static class NGUITools
{
	static AudioSource source;

	public static AudioSource PlaySound(AudioClip clip)
	{
		if (clip == null) return null;
		if (source == null) source = new GameObject("NGUITools sound").AddComponent<AudioSource>();
		source.PlayOneShot(clip);
		return source;
	}

	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) box.size = new Vector3(w.width, w.height, 0);
		return box;
	}
}
