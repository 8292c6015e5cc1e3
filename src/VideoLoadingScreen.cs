/*
 * Show and Hide toggle content through the static i set in Awake, so calling either before any
 * Awake throws.
 */
using UnityEngine;

public class VideoLoadingScreen : MonoBehaviour
{
    public static VideoLoadingScreen i;
    public GameObject content;
    void Awake()
    {
        i = this;
    }


    public static void Show()
    {
        i.content.SetActive(true);
    }

    public static void Hide()
    {
        i.content.SetActive(false);
    }

}
