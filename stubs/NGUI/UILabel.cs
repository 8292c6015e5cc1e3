// Stand-in for NGUI's UILabel (UI library): its text and line width.
public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int lineWidth;
}
