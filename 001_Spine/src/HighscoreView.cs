/*
 * Fills a scrolling leaderboard with one row per user, made from a prefab, with an HD variant when
 * GameUtility.isHD is true. Rows are placed at once, top down, while avatar, name, rank and score
 * fill in later from server callbacks. A shared request counter makes replies for an earlier list
 * drop themselves, and disabling the view destroys every row.
 */
using System.Collections.Generic;
using UnityEngine;

using FBScoreSystem;

public class HighscoreView : MonoBehaviour {

	public float mSpacing = 1.0f;

	private Transform mContent;
	private Vector3 mInitPosition;

	private string mItemTemplate;

	private void Awake()
	{
		mContent = transform.FindChild("ScrollableArea/Content");

		mItemTemplate = "Utilities/Prefabs/User" + ( GameUtility.isHD() ? "HD" : string.Empty );
	}

	private void OnEnable()
	{
		// Top row position; each created row moves it down by mSpacing.
		mInitPosition = new Vector3(.21f, .13f, -.6199933f);
	}

	private void OnDisable()
	{
		foreach (GameObject obj in mObjs)
		{
			Destroy(obj);
		}
		mObjs.Clear();

	}

	List<GameObject> mObjs = new List<GameObject>();
	/// <summary>
	/// Static, so a new list on any view makes pending replies for every view's older rows return
	/// early.
	/// </summary>
	private static int mRequestID = 0;

	public void SetHighscores(string pLocationID, UserProfile[] pUsers)
	{
		mRequestID++;
		// The rows of an earlier list go, and the new ones begin at the top again.
		OnDisable();
		OnEnable();
		// early quit
		if(!enabled || !gameObject || !gameObject.activeInHierarchy || pUsers == null)
			return;

		// Ranks start at 1 in array order.
		int i = 1;

		foreach (UserProfile user in pUsers)
		{
			CreateItem(i, pLocationID, user);
			i++;
		}
	}

	public void CreateItem(int pNumberData, string pLocationIdData, UserProfile pUserData)
	{
		GameObject obj = Instantiate(Resources.Load(mItemTemplate, typeof( GameObject ))) as GameObject;
		obj.transform.parent = mContent;
		obj.transform.localPosition = mInitPosition;

		mInitPosition.y -= mSpacing;

		mObjs.Add(obj);

		// The row's rank, location, object and request ID travel as the request object and are
		// unpacked by position, so this order must match the array passed below.
		pUserData.RetrieveServer(false, delegate(object arg1, IFBData arg2) {
			object[] objs = arg1 as object[];
			int number = (int)objs[0];
			string location = (string)objs[1];
			GameObject root = objs[2] as GameObject;
			int requestid = (int)objs[3];

			if (requestid != mRequestID)
				return;

			// The row may have been destroyed before the reply arrived.
			if(!root)
				return;

			Transform rowTransform = root.transform;
			UserProfile user = arg2 as UserProfile;
			rowTransform.Find("Avatar").renderer.material.mainTexture = user.profileImage.texture;

			// set position label
			tk2dTextMesh posText = rowTransform.Find("number").GetComponent<tk2dTextMesh>();
			posText.text = number + string.Empty;
			// Suffixes, traced: 1 gives "1st", 2 "2nd", 3 "3rd", and 4 or more "4th" and so on.
			if (number > 3)
			{
				posText.text += "th";
			}
			else
				switch (number)
				{
				case 1:
					posText.text += "st";
					break;
				case 2:
					posText.text += "nd";
					break;
				case 3:
					posText.text += "rd";
					break;
				}
			posText.Commit();

			// set user name label, 
			// if user is us then we set to "You"
			tk2dTextMesh label = rowTransform.Find("name").GetComponent<tk2dTextMesh>();
			if (user.id != FBScoreSystem.FBScoreSystem.userid)
			{
				if (user.name != null)
				{
					label.text = user.name;
				}
			}
			else
			{
				label.text = "You";
				rowTransform.Find("BG").GetComponent<tk2dBaseSprite>().SetSprite("highscore_owner");

			}
			// The name's commit is deferred by one smoothed frame time instead of being made at
			// once.
			label.Invoke("Commit", Time.smoothDeltaTime);

			// get score label
			user.RetrieveScore(location, false, delegate(string locationId, int score) {
				// The score reply is a second async step, so the row is checked again.
				if(!root)
					return;
				tk2dTextMesh scoreText = root.transform.Find("score").GetComponent<tk2dTextMesh>();
				scoreText.text = score + string.Empty;
				scoreText.Commit();
			});
		},
		new object[] { pNumberData, pLocationIdData, obj, mRequestID });
	}
}
