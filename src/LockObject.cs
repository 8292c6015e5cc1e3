/*
 * Stores unlocks in PlayerPrefs. On Start, a Key under an ancestor named Viewer records its key
 * and makes every LockObject recheck. A Lock destroys itself whenever its key is recorded.
 */
using UnityEngine;

public class LockObject : MonoBehaviour {

	public enum uType
	{
		Key,
		Lock
	}

	public uType mType = uType.Lock;

	public string key = string.Empty;

	void OnEnable()
	{
		CheckLock();
	}

	void Start()
	{
		if(mType == uType.Key)
		{
			Transform parent = this.transform;
			while(parent != null)
			{
				if(parent.name == "Viewer")
					break;

				parent = parent.parent;
			}
			
			if(parent != null)
			{
				Debug.Log ("Unlocked: " + key);

				PlayerPrefs.SetInt("LockObject-" + key, 1);
				PlayerPrefs.Save();

				foreach(LockObject other in FindObjectsOfType(typeof(LockObject)))
					other.CheckLock();
			}


		}
	}

	void CheckLock()
	{
		// An unset PlayerPrefs key reads as 0, so the lock stays until its key is recorded.
		if(mType == uType.Lock && PlayerPrefs.GetInt("LockObject-" + key) > 0)
			Destroy(gameObject);
	}


}
