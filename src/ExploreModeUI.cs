/*
 * Shows or hides the explore-mode UI depending on whether any tracker is known, or shows it for
 * good while ignoreTracking is set. isActive records the current state, so tweens start only on a
 * change. Hiding scales Brackets up to one, moves the hint bar to y -600, moves the left buttons
 * off the left edge, and fades the chart in to alpha 0.5. Showing reverses each step, and Awake
 * applies the hidden state at once.
 */
using System;
using UnityEngine;

public class ExploreModeUI : MonoBehaviour
{
	public GameObject Brackets;
	public GameObject LeftButtons;
	public GameObject FadeChart;
	public GameObject cullItem;
	public GameObject HintBar;
	public bool isActive;
	public Renderer[] rends;
	public bool hideLeftForExplore;
	public bool ignoreTracking;
	private GameObject[] disableObjects;

	private void Awake()
	{
		// Collected once, including inactive children, so FadeChartAlpha reaches every chart
		// renderer.
		this.rends = this.FadeChart.GetComponentsInChildren<Renderer>(true);
		this.HideAllObjectsInstant();
	}

	private void Update()
	{
		// With ignoreTracking set, the UI is shown once and never hidden, whatever the tracker
		// count.
		if (this.ignoreTracking)
		{
			if (!this.isActive)
			{
				this.isActive = true;
				this.ShowAllObjects();
			}
		}
		else if (this.isActive)
		{
			if (MainController.knownTrackers.Count == 0)
			{
				this.isActive = false;
				this.HideAllObjects();
			}
		}
		else if (MainController.knownTrackers.Count != 0)
		{
			this.isActive = true;
			this.ShowAllObjects();
		}
		// When this is set, LeftButtons are active only while MainController's startTapMe is
		// inactive.
		if (this.hideLeftForExplore)
		{
			this.LeftButtons.SetActive(!MainController.instance.startTapMe.activeSelf);
		}
	}

	private void FadeChartAlpha(float val)
	{
		// cullItem is off only at alpha exactly 0, which is where ShowAllObjects' fade ends.
		this.cullItem.SetActive(val != 0f);
		for (int i = 0; i < this.rends.Length; i++)
		{
			Renderer renderer = this.rends[i];
			Color color = renderer.material.color;
			color.a = val;
			renderer.material.color = color;
		}
	}

	private void HideAllObjects()
	{
		UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		// Screen width in UI root units. The integer arithmetic runs before conversion to float;
		// for example, 1024 × 1536 / 768 = 2048.
		float screenWidth = Screen.width * uiRoot.activeHeight / Screen.height;
		iTween.ScaleTo(this.Brackets, iTween.Hash(new object[]
		    {
		        "scale",
		        Vector3.one,
		        "easetype",
		        "easeoutbounce"
		    }));
		iTween.MoveTo(this.HintBar, iTween.Hash(new object[]
		    {
		        "y",
		        -600,
		        "islocal",
		        true,
		        "time",
		        0.5f
		    }));
		iTween.MoveTo(this.LeftButtons, iTween.Hash(new object[]
		    {
		        "x",
		        -screenWidth,
		        "islocal",
		        true,
		        "time",
		        0.5f
		    }));
		// iTween calls FadeChartAlpha by name on this object with each value from 0 to 0.5.
		iTween.ValueTo(gameObject, iTween.Hash(new object[]
		    {
		        "from",
		        0f,
		        "to",
		        0.5f,
		        "onupdate",
		        "FadeChartAlpha",
		        "time",
		        0.5f
		    }));
	}

	private void HideAllObjectsInstant()
	{
		UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		float screenWidth = Screen.width * uiRoot.activeHeight / Screen.height;
		this.Brackets.transform.localScale = Vector3.one;
		this.HintBar.transform.localPosition = this.HintBar.transform.localPosition.WithY(-600f);
		this.LeftButtons.transform.localPosition = this.LeftButtons.transform.localPosition.WithX(-screenWidth);
		this.FadeChartAlpha(0.5f);
	}

	private void ShowAllObjects()
	{
		UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		float screenWidth = Screen.width * uiRoot.activeHeight / Screen.height;
		iTween.ScaleTo(this.Brackets, iTween.Hash(new object[]
		    {
		        "scale",
		        Vector3.zero,
		        "easetype",
		        "easeinquart",
		        "time",
		        0.5f
		    }));
		iTween.MoveTo(this.HintBar, iTween.Hash(new object[]
		    {
		        "y",
		        -400,
		        "islocal",
		        true,
		        "time",
		        0.5f
		    }));
		// In tracking demo mode the left buttons are not moved, so they stay where hiding left
		// them.
		if (!MainController.isTrackingDemo)
		{
			iTween.MoveTo(this.LeftButtons, iTween.Hash(new object[]
			    {
			        "x",
			        -screenWidth * 0.5f,
			        "islocal",
			        true,
			        "time",
			        0.5f
			    }));
		}
		iTween.ValueTo(gameObject, iTween.Hash(new object[]
		    {
		        "from",
		        0.5f,
		        "to",
		        0f,
		        "onupdate",
		        "FadeChartAlpha",
		        "time",
		        0.5f
		    }));
	}
}
