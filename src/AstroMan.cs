/*
 * Keeps a figure hidden and its colliders off until its Unlockable is unlocked. After that, it
 * shows the figure only while the scalar objects, the scalar mode object and the QNA map mode are
 * all inactive.
 */
using UnityEngine;

public class AstroMan : MonoBehaviour
{
    public Unlockable mUnlockable;
    public GameObject ScalarMode;

    Collider[] mColliders;
    Transform mChild;

    void Awake()
    {
        // Passing true also collects colliders on inactive children, which start hidden.
        mColliders = GetComponentsInChildren<Collider>(true);
    }

    void Start()
    {
        mChild = gameObject.transform.GetChild(0);
        if (!mUnlockable.isUnlocked)
        {
            mChild.gameObject.SetActive(false);
            foreach (Collider col in mColliders)
            {
                col.enabled = false;
            }
        }
    }

    void Update()
    {
        // The first collider's enabled state acts as the shown/hidden flag for the whole group, so
        // it assumes at least one collider exists.
        if (!mColliders[0].enabled && mUnlockable.isUnlocked && !(MainController.instance.ScalarObjects.activeSelf) && (MainController.instance.MapMode != MainController.MapModeVersions.QNA) && !ScalarMode.activeSelf)
        { 
            mChild.gameObject.SetActiveRecursively(true);
            foreach (Collider col in mColliders)
            {
                col.enabled = true;
            }
        }
        if (mColliders[0].enabled)
        {
            // Hides again as soon as any of the blocking modes becomes active.
            if (MainController.instance.ScalarObjects.activeSelf || (MainController.instance.MapMode == MainController.MapModeVersions.QNA) || ScalarMode.activeSelf)
            {
                mChild.gameObject.SetActive(false);
                foreach (Collider col in mColliders)
                {
                    col.enabled = false;
                }
            }
        }
    }
}
