/*
 * Shows or hides a launch button on click, and each frame keeps a label reading HIDE or SHOW to
 * match.
 */
using UnityEngine;

public class LaunchButtonToggle : MonoBehaviour 
{
	
	public UILabel showHideLabel;

	public GameObject launchButton;


	void Start ()
	{
	
	}
	
	void Update () 
	{	
		if(launchButton.active == true)
			showHideLabel.text = "HIDE";
		else
			showHideLabel.text = "SHOW";
	}

	void OnClick()
	{
		launchButton.SetActiveRecursively(!launchButton.active);
	}

}
