/*
 * Objects other than buttons register in a static list on Awake. Each one is active only when the
 * shared currentChartType equals its objectType. A button in buttonMode sets that type on click
 * and rechecks every registered object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChartModeObject : MonoBehaviour
{
	public enum ChartType
	{
		WithMoons,
		Classic,
		None
	}

	/// <summary>
	/// Stays null until the first non-button object wakes.
	/// </summary>
	static List<ChartModeObject> allObjects = null;
	
	public bool waitForOpposite;
	public bool buttonMode;
	
	public ChartType objectType;
	public static ChartType currentChartType;

	
	void Awake()
	{
		if ( buttonMode )
			return;
		
		if ( allObjects == null )
			allObjects = new List<ChartModeObject>();
		
		allObjects.Add(this);
	}
	
	void OnEnable()
	{
		if ( buttonMode )
			return;
		
		CheckObject();
	}
	
	public void OnClick()
	{
		if ( !buttonMode )
			return;
		
		currentChartType = objectType;
		CheckObjects();
	}
	
	void CheckObject()
	{
		// Example: with currentChartType None, an object with waitForOpposite set stays active
		// whatever its own type.
		if ( !waitForOpposite || (waitForOpposite && currentChartType != ChartType.None) )
			gameObject.SetActive( currentChartType == objectType );
		else
			gameObject.SetActive( true );
	}
	
	
	public static void CheckObjects()
	{
		// Null checks skip registered objects that Unity has since destroyed.
		allObjects.ForEach ((ChartModeObject a) => 
		                    {
			if ( a != null && a.gameObject != null )
				a.CheckObject();
		});
	}
}
