/*
 * When enabled, skips the chart choice if the language is not English or the placemat tracker is
 * already known. It selects WithMoons, rechecks chart objects and hides itself.
 */
using UnityEngine;

public class ChooseChartScreen : MonoBehaviour
{
	void OnEnable()
	{
		if ( LanguageAssets.currentLanguage != "English" || MainController.knownTrackers.Contains( MainController.instance.placematTracker ) )
		{
			ChartModeObject.currentChartType = ChartModeObject.ChartType.WithMoons;
			ChartModeObject.CheckObjects();		
			gameObject.SetActive( false );
		}
	}
}
