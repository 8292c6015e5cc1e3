// Stand-in for NGUI's UISprite (UI library): a picture from an atlas, named.
public class UISprite : UIWidget
{
	public string spriteName;
}
