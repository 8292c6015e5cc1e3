// Stand-in for NGUI's UIDrawCall (UI library): only its Clipping kinds are named.
public class UIDrawCall
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}
