// Stand-in for NGUI's UITexture (UI library): a texture and the part of it shown.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}
