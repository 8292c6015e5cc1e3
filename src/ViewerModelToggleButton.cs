/*
 * Works as a slide switch between the active node's two viewer prefabs. It is shown and clickable
 * only when the node has both, and its knob sits at x 75 when isNodeVideo is set, or -75
 * otherwise.
 */
using UnityEngine;
using System.Collections;

public class ViewerModelToggleButton : MonoBehaviour
{
    public Transform foregroundSlider;
    public GameObject content;
    private float lastTick = 0;
    public float delayTime = 0.5f;
    void OnEnable()
    {
        // Stamping lastTick here also blocks any press within delayTime of the switch appearing.
        lastTick = Time.realtimeSinceStartup;
        content.SetActive(MainController.instance.activeNodeData != null && MainController.instance.activeNodeData.mModelSecondaryViewerPrefab != null && MainController.instance.activeNodeData.mModelViewerPrefab != null);

        GetComponent<Collider>().enabled = content.activeSelf;

        iTween.Stop(foregroundSlider.gameObject);
        foregroundSlider.localPosition = foregroundSlider.transform.localPosition.WithX(MainController.instance.isNodeVideo ? 75 : -75);
    }

    void OnPress(bool isDown)
    {
        if (Application.isPlaying && isDown)
        {
            StartCoroutine(SLIDEME());
        }
    }
    IEnumerator SLIDEME()
    {
        //freeze a frame before repeat firing prevention
        yield return null;

        // Ignores a press within delayTime (0.5 s by default) of the last toggle or enable, so
        // rapid repeat presses do not flip the prefab back and forth.
        if (lastTick > Time.realtimeSinceStartup - delayTime)
        {
            yield break;
        }
        MainController.instance.ToggleViewerPrefab();
        lastTick = Time.realtimeSinceStartup;

        iTween.Stop(foregroundSlider.gameObject);
        iTween.MoveTo(foregroundSlider.gameObject, iTween.Hash("x",MainController.instance.isNodeVideo ? 75 : -75,"islocal",true));
    }
}
