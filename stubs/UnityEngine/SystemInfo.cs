// Stand-in for UnityEngine's SystemInfo (device id from GAME_DEVICE_ID, default "device0").
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("GAME_DEVICE_ID") is string s && s != "" ? s : "device0";
	}
}
