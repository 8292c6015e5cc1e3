/*
 * Each frame points UIButtonMessage at either ToggleFullScreen or CloseViewer and relabels the
 * button to match. In fullscreen it toggles back unless there is no active node or that node's fun
 * fact for the current probe state is empty, in which case it closes. Outside fullscreen it always
 * closes.
 */
using UnityEngine;

public class ViewerBackButton : MonoBehaviour
{
    UIButtonMessage mMessage;
    UISprite mSprite;
    UILabel mLabel;
    // Use this for initialization
    void Awake ()
    {
        mLabel = this.GetComponentInChildren<UILabel>();
        mSprite = this.GetComponentInChildren<UISprite>();
        mMessage = this.GetComponent<UIButtonMessage>();
    }
	// Update is called once per frame
	void Update () {
        if (MainController.instance.isFullscreen)
        {
            mMessage.functionName = "ToggleFullScreen";
            // The label is optional and is only set when a child UILabel was found.
            if (mLabel)
                mLabel.text = LanguageAssets.GetText("back");

            if (MainController.instance.activeNodeData == null || MainController.instance.activeNodeData.GetFunFact(MainController.instance.ProbeObjects.activeSelf) == string.Empty)
            {
                mMessage.functionName = "CloseViewer";
                if (mLabel)
                    mLabel.text = LanguageAssets.GetText("close");
            }
        } else
        {
            mMessage.functionName = "CloseViewer";
            if (mLabel)
                mLabel.text = LanguageAssets.GetText("close");
        }
	}
}
