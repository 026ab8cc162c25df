// Stand-in for the GameAnalytics SDK's business events; events are recorded, nothing is sent.
using System.Collections.Generic;

namespace GA.API
{
	public static class Business
	{
		/// <summary>Test hook: every event sent (event id, currency, amount).</summary>
		public static List<(string eventName, string currency, int amount)> standInEvents = new List<(string, string, int)>();

		public static void NewEvent(string pEventName, string pCurrency, int pAmount)
		{
			// As in the SDK, an event sent before the game key is set is lost.
			if(SettingsGA.GameKey != null)
				standInEvents.Add((pEventName, pCurrency, pAmount));
		}
	}
}
