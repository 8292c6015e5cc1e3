/*
 * Holds a single prefab reference set in the editor, and it has no behaviour of its own.
 */
using UnityEngine;

public class AltViewerObject : MonoBehaviour {
    public GameObject prefab;

}
