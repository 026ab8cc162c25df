// Stand-in for the GameAnalytics SDK's design events; events are recorded, nothing is sent.
using System.Collections.Generic;

namespace GA.API
{
	public static class Design
	{
		/// <summary>Test hook: every event sent (event id, value or null).</summary>
		public static List<(string eventName, float? value)> standInEvents = new List<(string, float?)>();

		public static void NewEvent(string pEventName)
		{
			standInEvents.Add((pEventName, null));
		}

		public static void NewEvent(string pEventName, float pValue)
		{
			standInEvents.Add((pEventName, pValue));
		}
	}
}
