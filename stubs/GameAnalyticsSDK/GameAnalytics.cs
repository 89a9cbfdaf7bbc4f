// Stand-in for the GameAnalytics SDK: the service can't be reached from here, so each design event is kept in Events.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static readonly List<KeyValuePair<string, float>> Events = new List<KeyValuePair<string, float>>();

		public static void NewDesignEvent(string eventName, float eventValue) =>
			Events.Add(new KeyValuePair<string, float>(eventName, eventValue));
	}
}
