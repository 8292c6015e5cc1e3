// Stand-in for NGUI's UIRoot (UI library): scales the UI so that the screen's height is
// activeHeight units under an orthographic camera of size 1.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 800;

	void Awake() { Update(); }

	void Update() { transform.localScale = Vector3.one * (2f / activeHeight); }
}
