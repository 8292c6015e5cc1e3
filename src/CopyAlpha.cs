using UnityEngine;

/// <summary>
/// Copies the whole colour, not just the alpha, every frame.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class CopyAlpha : MonoBehaviour {
	/// <summary>
	/// Widget whose alpha value will be copied.
	/// </summary>

	public UIWidget target;

	/// <summary>
	/// Cached in Awake, so target must be assigned before the first Update.
	/// </summary>
	[HideInInspector][SerializeField] UIWidget mWidget;

	void Awake () { mWidget = GetComponent<UIWidget>(); }

	void Update()
	{
		mWidget.color = target.color;
	}
}
