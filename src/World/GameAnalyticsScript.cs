using UnityEngine;


public class GameAnalyticsScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Keeps this object alive across scene loads, so tracking carries on after the scene
		// changes.
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	///<summary>
	///TrackProgress records the experience level and online match count to GameAnalytics.
	///</summary>
	private void TrackProgress()
	{
		TrackLevel();
		TrackMatches();
	}

	private void TrackLevel()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Experience Levels", Globals.level);
	}

	private void TrackMatches()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Online Matches Played", Globals.onlineMatches); 
	}


}
