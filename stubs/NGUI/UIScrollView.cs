// Stand-in for NGUI's UIScrollView (UI library): nothing scrolls here, so a reset has nothing to do.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}
