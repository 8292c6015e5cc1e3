/*
 * Ties a music on/off sprite to whether the background music object is active.
 */
using UnityEngine;

public class BGMMuteToggle : MonoBehaviour {
    public UISprite onSprite;
	public AudioSource bgmSource;

	void OnEnable(){
	// Syncs the sprite on each enable. ToggleMusic flips both sides separately and relies on this
	// starting match.
	onSprite.enabled = bgmSource.gameObject.activeSelf;
	}
	public void ToggleMusic(){
		bgmSource.gameObject.SetActive(!bgmSource.gameObject.activeSelf);
        onSprite.enabled = !onSprite.enabled;
	}
}
