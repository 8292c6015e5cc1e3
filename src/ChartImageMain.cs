/*
 * Each frame copies the shared chart texture onto this object's UITexture, or else its renderer
 * material, assigning only when it differs.
 */
using UnityEngine;

public class ChartImageMain : MonoBehaviour
{
	Material mat;
	UITexture tex;
	
	void Awake()
	{
		if ( GetComponent<Renderer>() )
			mat = GetComponent<Renderer>().material;

		tex = GetComponent<UITexture>();
		
		// Run once here so the texture is in place before the first frame.
		LateUpdate();
	}

	void LateUpdate()
	{
		if ( ChartImageSwapper.mainTexture == null )
			return;
		
		if ( tex != null )
		{
			if ( tex.mainTexture != ChartImageSwapper.mainTexture )
				tex.mainTexture = ChartImageSwapper.mainTexture;
		}
		else if ( mat != null && mat.mainTexture != ChartImageSwapper.mainTexture )
			mat.mainTexture = ChartImageSwapper.mainTexture;
	}
}
