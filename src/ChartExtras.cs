/*
 * Each frame keeps the toggle active only in Explore map mode. It also needs startTapMe hidden and
 * at least one of the planet or probe objects shown.
 */
using UnityEngine;

public class ChartExtras : MonoBehaviour
{
	public GameObject toggle;
	
	void Update()
	{
		bool shouldVisible = !( MainController.instance.startTapMe.activeSelf || 
		                      ( !MainController.instance.PlanetObjects.activeSelf && !MainController.instance.ProbeObjects.activeSelf ) || 
		                      MainController.instance.MapMode != MainController.MapModeVersions.Explore );
		
		if ( toggle.activeSelf && !shouldVisible )
			toggle.SetActive(false);
		
		if ( !toggle.activeSelf && shouldVisible )
			toggle.SetActive(true);
	}
}
