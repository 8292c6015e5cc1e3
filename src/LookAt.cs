using UnityEngine;

[ExecuteInEditMode]
public class LookAt : MonoBehaviour 
{
	public Transform target;
	
	// lookat will either look at target position or will match the target's orientation (depenging on this boolean)
	public bool useTargetUp;
	
	void Start () 
	{	
	}
	
	/// <summary>
	/// LateUpdate runs after the target has moved this frame, so the facing does not lag a frame.
	/// </summary>
	void LateUpdate()
	{
		if (useTargetUp) // lookat will match the target's orientation when useTargetUp is true
		{
        	// Uses the target's up as this object's up, so roll follows the target too.
        	this.transform.LookAt(target, target.up);
		}
		else // the regular lookat function, will lookat the target at all times
		{
			this.transform.LookAt(target);
		}
	}

}
