using UnityEngine;

public class SolarSystemCounter : MonoBehaviour {

	public EllipsisPathing earthPathing;

	System.DateTime timeElapsed;

	public UILabel timeLabel;

	// Use this for initialization
	void Start () {
		
		timeElapsed = System.DateTime.Now;
	}
	
	// Update is called once per frame
	void Update () {

		// Assumes speed is orbits per second, so one orbit advances 365.25 days.
		float daysPerSecond = (365.25f) * earthPathing.speed * Time.deltaTime;

		//add the days each frame, cool hack
		timeElapsed = timeElapsed.AddDays(daysPerSecond);

		timeLabel.text = timeElapsed.ToString("yyyy MM dd");

	}
}
