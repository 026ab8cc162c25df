// Stand-in for the GameAnalytics SDK's SettingsGA (keys and user id are only kept).
namespace GA
{
	public static class SettingsGA
	{
		public static string GameKey;
		public static string SecretKey;
		/// <summary>Test hook: the id given to SetCustomUserID.</summary>
		public static string standInUserID;

		public static void SetCustomUserID(string pUserID)
		{
			standInUserID = pUserID;
		}
	}
}
