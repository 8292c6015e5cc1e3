using UnityEngine;

/// <summary>
/// Shows the target while this object is active, and by default hides it again on disable.
/// </summary>
public class EnableOtherOnEnable : MonoBehaviour
{
	public GameObject targetToEnable;
	public bool alsoDisableTargetOnDisable = true;

	private void OnEnable()
	{
		this.targetToEnable.SetActive(true);
	}

	private void OnDisable()
	{
		if (this.alsoDisableTargetOnDisable)
		{
			this.targetToEnable.SetActive(false);
		}
	}
}
