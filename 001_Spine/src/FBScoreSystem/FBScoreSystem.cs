using UnityEngine;
using System;
using System.Collections.Generic;

namespace FBScoreSystem
{
	/// <summary>
	/// Scoreboard of the stages, kept in the cloud through ParsePlayerPrefs. Each user's best score
	/// is stored under "score_&lt;stage&gt;" and the user's id, and the stage's board lists
	/// "id=score" lines under the same key and the default id. A user's name is kept under "name"
	/// and the user's id.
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
		/// The names known by user id: the player's from the Facebook session, the others' from the
		/// cloud.
		/// </summary>
		internal static Dictionary<string, string> names = new Dictionary<string, string>();
		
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
			// The player's name is the Facebook session user's.
			Facebook.instance.graphRequest("me", (error, result) => {
				if(error == null)
					names[userid] = (string)((Dictionary<string, object>)result)["name"];
			});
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
		/// The board of the stage, best first, at most pLimit users, with their names.
		/// </summary>
		public static void GetHighestScore(string pStageID, int pLimit, Action<UserProfile[]> pOnResult, bool pFromServer)
		{
			ParsePlayerPrefs.GetString("score_" + pStageID, string.Empty, (key, value, status) => {
				Dictionary<string, int> board = ReadBoard(value);
				List<string> ids = new List<string>(board.Keys);
				ids.Sort((a, b) => board[b].CompareTo(board[a]));
				if(ids.Count > pLimit)
					ids.RemoveRange(pLimit, ids.Count - pLimit);
				UserProfile[] users = ids.ConvertAll(id => new UserProfile(id)).ToArray();
				int waiting = users.Length;
				if(waiting == 0)
					pOnResult(users);
				foreach(UserProfile user in users)
					user.RetrieveServer(true, (state, data) => {
						if(--waiting == 0)
							pOnResult(users);
					}, null);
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
