/*
 * Clicking stores 1 in PlayerPrefs under "LockObject-" plus lockKey.
 */
using UnityEngine;

public class UnlockVideo : MonoBehaviour
{
    public string lockKey;

    void OnClick()
    {
        PlayerPrefs.SetInt("LockObject-" + lockKey, 1);
    }
}
