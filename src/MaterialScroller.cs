/*
 * Scrolls a texture by scrollAmount per second, writing the offset to a UITexture's uvRect when
 * one is present and otherwise to the Renderer's material.
 */
using UnityEngine;

public class MaterialScroller : MonoBehaviour {
	public Vector2 scrollAmount;
	Vector2 offset;
	// Use this for initialization
	void Start () {
		if(scrollAmount==Vector2.zero){
			this.enabled=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		offset += scrollAmount*Time.deltaTime;
		// Each axis is stepped back by one unit once it passes ±1, which keeps the offset near the
		// range -1 to 1.
		if(offset.x<-1.0f){
			offset.x+=1;
		}
		if(offset.x>1.0f){
			offset.x-=1;
		}
		if(offset.y<-1.0f){
			offset.y+=1;
		}
		if(offset.y>1.0f){
			offset.y-=1;
		}
		UITexture ui = GetComponent<UITexture> ();
		if(ui!=null) {
			Rect uvR = ui.uvRect;
			uvR.x = offset.x;
			uvR.y = offset.y;
			ui.uvRect = uvR;
		} else {
			GetComponent<Renderer>().material.mainTextureOffset = offset;
		}
	}
}
