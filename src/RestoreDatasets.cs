using UnityEngine;

/// <summary>
/// The preloader waits for this before it loads the main scene. The tracking datasets need no
/// restoring here, so it is done as soon as it starts.
/// </summary>
public class RestoreDatasets : MonoBehaviour
{
	public static bool isDone;

	void Start()
	{
		isDone = true;
	}
}
