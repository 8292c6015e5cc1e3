using UnityEngine;

/// <summary>
/// Runs in the editor too, so the mirrored text also shows while editing.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class CopyText : MonoBehaviour
{
	/// <summary>
	/// Label whose content's will be copied.
	/// </summary>

	public UILabel copyLabel;

	[HideInInspector][SerializeField] UILabel mLabel;

	void Awake () 
	{
		mLabel = GetComponent<UILabel>();
	}

	/// <summary>
	/// LateUpdate picks up text that was changed during Update in the same frame.
	/// </summary>
	void LateUpdate() 
	{
		mLabel.text = copyLabel.text;
	}
}
