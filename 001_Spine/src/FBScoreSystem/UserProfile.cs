using System;
using System.Collections.Generic;

namespace FBScoreSystem
{
	/// <summary>
	/// A user of the scoreboard and the scores stored for them in the cloud.
	/// </summary>
	public class UserProfile : IFBData
	{
		public string id;
		public string name;
		public ProfileImage profileImage = new ProfileImage();
		
		public UserProfile(string pID)
		{
			id = pID;
		}
		
		/// <summary>
		/// There is no profile service here, so the blank picture is used and pOnResult gets this
		/// user with pState at once.
		/// </summary>
		public void RetrieveServer(bool pFromServer, Action<object, IFBData> pOnResult, object pState)
		{
			profileImage.texture = ProfileImage.blankProfile;
			pOnResult(pState, this);
		}
		
		/// <summary>
		/// The user's best score of the stage, 0 when none is stored.
		/// </summary>
		public void RetrieveScore(string pStageID, bool pFromServer, Action<string, int> pOnResult)
		{
			ParsePlayerPrefs.GetString("score_" + pStageID, "0", (key, value, status) => {
				pOnResult(pStageID, int.Parse(value));
			}, id);
		}
		
		/// <summary>
		/// Stores the score as the user's own and in the stage's board.
		/// </summary>
		public void SetScore(string pStageID, int pScore)
		{
			string key = "score_" + pStageID;
			ParsePlayerPrefs.SetString(key, pScore.ToString(), null, id);
			ParsePlayerPrefs.GetString(key, string.Empty, (k, value, status) => {
				Dictionary<string, int> board = FBScoreSystem.ReadBoard(value);
				board[id] = pScore;
				string text = string.Empty;
				foreach(KeyValuePair<string, int> pair in board)
					text += pair.Key + "=" + pair.Value + "\n";
				ParsePlayerPrefs.SetString(key, text);
			});
		}
	}
}
