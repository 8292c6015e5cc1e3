using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

	public int renderDepth = 3100;

	//should we update the render queue once a frame?
	public bool update = false;

	//should we update the render queue a single time?
	public bool updateOnce = false;

	/// <summary>
	/// Set in Start; Update depends on Start having run first.
	/// </summary>
	Renderer rend;

	// Use this for initialization
	void Start () {

		rend = GetComponent<Renderer>();

		// renderer.materials returns per-object material instances, so shared materials stay
		// untouched.
		foreach(Material mat in rend.materials)
		{
			mat.renderQueue = renderDepth;
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		// One-shot flag cleared before applying, so it fires once per set.
		if(updateOnce)
		{
			updateOnce = false;

			foreach(Material mat in rend.materials)
			{
				mat.renderQueue = renderDepth;
			}
		}
	
		if(update)
		{
			foreach(Material mat in rend.materials)
			{
				mat.renderQueue = renderDepth;
			}
		}
	}
}
