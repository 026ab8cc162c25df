using UnityEngine;
using System;
using System.Collections.Generic;

namespace FBScoreSystem
{
	/// <summary>
	/// Scoreboard of the stages, kept in the cloud through ParsePlayerPrefs. Each user's best score
	/// is stored under "score_&lt;stage&gt;" and the user's id, and the stage's board lists
	/// "id=score" lines under the same key and the default id.
	/// </summary>
	public static class FBScoreSystem
	{
		public static bool isInitialize;
		public static event Action<eResult> onInitialized;
		
		/// <summary>
		/// The player's id on this device.
		/// </summary>
		public static string userid = SystemInfo.deviceUniqueIdentifier;
		
		/// <summary>
		/// Calls back true when the address answers without an error.
		/// </summary>
		public static void HasConnection(Action<bool> pResult, string pUrl)
		{
			Parse.Wait(new WWW(pUrl), www => pResult(www.error == null));
		}
		
		public static void Init(Action<eResult> pOnResult)
		{
			isInitialize = true;
			if(onInitialized != null)
				onInitialized(eResult.Success);
			if(pOnResult != null)
				pOnResult(eResult.Success);
		}
		
		public static void UnInit()
		{
			isInitialize = false;
		}
		
		public static UserProfile RetrieveMe()
		{
			return new UserProfile(userid);
		}
		
		/// <summary>
		/// "me" is the player.
		/// </summary>
		public static UserProfile RetrieveProfile(string pID)
		{
			return pID == "me" ? RetrieveMe() : new UserProfile(pID);
		}
		
		/// <summary>
		/// The board of the stage, best first, at most pLimit users.
		/// </summary>
		public static void GetHighestScore(string pStageID, int pLimit, Action<UserProfile[]> pOnResult, bool pFromServer)
		{
			ParsePlayerPrefs.GetString("score_" + pStageID, string.Empty, (key, value, status) => {
				Dictionary<string, int> board = ReadBoard(value);
				List<string> ids = new List<string>(board.Keys);
				ids.Sort((a, b) => board[b].CompareTo(board[a]));
				if(ids.Count > pLimit)
					ids.RemoveRange(pLimit, ids.Count - pLimit);
				pOnResult(ids.ConvertAll(id => new UserProfile(id)).ToArray());
			});
		}
		
		internal static Dictionary<string, int> ReadBoard(string pBoard)
		{
			Dictionary<string, int> board = new Dictionary<string, int>();
			foreach(string line in pBoard.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int i = line.LastIndexOf('=');
				board[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
			}
			return board;
		}
	}
}
