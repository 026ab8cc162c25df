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
			FBScoreSystem.names.TryGetValue(pID, out name);
		}
		
		/// <summary>
		/// With pFromServer the name is read from the cloud, where SetScore keeps it; otherwise
		/// pOnResult gets this user with pState at once. There is no picture service here, so the
		/// blank picture is used.
		/// </summary>
		public void RetrieveServer(bool pFromServer, Action<object, IFBData> pOnResult, object pState)
		{
			profileImage.texture = ProfileImage.blankProfile;
			if(!pFromServer)
			{
				pOnResult(pState, this);
				return;
			}
			ParsePlayerPrefs.GetString("name", string.Empty, (key, value, status) => {
				if(value.Length > 0)
					name = FBScoreSystem.names[id] = value;
				pOnResult(pState, this);
			}, id);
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
		/// Stores the score as the user's own and in the stage's board, and the user's name with it.
		/// </summary>
		public void SetScore(string pStageID, int pScore)
		{
			string key = "score_" + pStageID;
			if(name != null)
				ParsePlayerPrefs.SetString("name", name, null, id);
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
