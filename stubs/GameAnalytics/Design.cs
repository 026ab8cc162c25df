// Stand-in for the GameAnalytics SDK's design events; events are recorded, nothing is sent.
using System.Collections.Generic;

namespace GA.API
{
	public static class Design
	{
		/// <summary>Test hook: every event sent (event id, value or null).</summary>
		public static List<(string eventName, float? value)> standInEvents = new List<(string, float?)>();

		// As in the SDK, an event sent before the game key is set is lost.
		public static void NewEvent(string pEventName)
		{
			if(SettingsGA.GameKey != null)
				standInEvents.Add((pEventName, null));
		}

		public static void NewEvent(string pEventName, float pValue)
		{
			if(SettingsGA.GameKey != null)
				standInEvents.Add((pEventName, pValue));
		}
	}
}
