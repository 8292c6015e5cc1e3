/*
 * Deactivates targetToDisable whenever this object becomes active, and by default reactivates it
 * when this object is disabled.
 */
using UnityEngine;

public class DisableOtherOnEnable : MonoBehaviour
{
	public GameObject targetToDisable;
	public bool alsoEnableTargetOnDisable = true;

	private void OnEnable()
	{
		this.targetToDisable.SetActive(false);
	}

	private void OnDisable()
	{
		if (this.alsoEnableTargetOnDisable)
		{
			this.targetToDisable.SetActive(true);
		}
	}
}
