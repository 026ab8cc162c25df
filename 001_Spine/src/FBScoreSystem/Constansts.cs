using System;

namespace FBScoreSystem
{
	/// <summary>
	/// Keys of the cloud and the Facebook permissions; the cloud's keys come from GAME_CLOUD_APP_ID
	/// and GAME_CLOUD_REST_KEY.
	/// </summary>
	public class Constansts
	{
		public static string parse_APP_ID = Environment.GetEnvironmentVariable("GAME_CLOUD_APP_ID") ?? "local-app";
		public static string parse_REST_Key = Environment.GetEnvironmentVariable("GAME_CLOUD_REST_KEY") ?? "local-key";
		public static string[] fbPublishPermissions = new string[] { "publish_actions" };
	}
}
