/*
 * Shows this button only while VoiceOverAudio has a clip and the viewer is not fullscreen. It
 * animates its scale from the size captured in Awake: a green-tinted pulse while the voice-over
 * plays, and a slow white swell otherwise.
 */
using UnityEngine;

public class ViewerAudioButton : MonoBehaviour
{
    public AudioSource VoiceOverAudio;
    UISprite mSprite;
    public float pulseSpeed = 1;
    Vector3 startSize = Vector3.zero;

    // Use this for initialization
    void Awake ()
    {
        mSprite = this.GetComponent<UISprite>();
        startSize = this.transform.localScale;
	}
	void Start ()
    {

	}
    void OnEnable()
    {
        transform.localScale = startSize;
    }
    void OnDisable()
    {
        
    }
    // Update is called once per frame
    void Update ()
    {
        if (VoiceOverAudio.clip == null || MainController.instance.isFullscreen)
        {
            mSprite.enabled = false;;
            GetComponent<Collider>().enabled = false;
        } else
        {
            GetComponent<Collider>().enabled = true;
            if (mSprite.enabled == false)
            {
                mSprite.enabled = true;
            }
            if (VoiceOverAudio.isPlaying)
            {
                
                // sin is mapped to 0..1, so the scale runs from 1 to 1.15 times startSize. With
                // pulseSpeed 1, the phase advances 5 radians per second.
                float sin = (Mathf.Sin(Time.realtimeSinceStartup * pulseSpeed * 5) + 1) / 2;
                this.transform.localScale = (sin * 0.15f + 1) * startSize;

                mSprite.color = Color.white.WithGreen(0.75f).WithRed(0.5f).WithBlue(0.5f);
            }
            else
            {
                // The idle swell moves between 0.9 and 1.1 times startSize.
                this.transform.localScale = startSize * (1 + (Mathf.Sin(Time.realtimeSinceStartup) * .1f));
                mSprite.color = Color.white;
            }
        }
    }
}
