using System;
using UnityEngine;

/// <summary>
/// Daily login reward: once a day, after "rewards" is unlocked, the next daily stamp of the
/// database (by the player's login count) is shown; Ok uses its item.
/// </summary>
public class DailyRewards : GUIPage
{
	public enum eState
	{
		Ok,
		Hide
	}

	public tkButton mOk;

	private Item mItem;
	private Action<eState> mEvent;

	protected override void Awake()
	{
		base.Awake();
		mOk.onClick = delegate(tkButton obj) {
			mItem.Use();
			mEvent(eState.Ok);
			Destroy(gameObject);
		};
	}

	/// <summary>
	/// Hide is reported at once when there is no reward today.
	/// </summary>
	public static void ShowIfHasRewards(Action<eState> pEvent)
	{
		PlayerData data = PlayerData.defaultData;
		string today = DateTime.Today.ToShortDateString();
		if (!GameUtility.IsFeatureUnlocked("rewards") || data.lastLoginDate == today)
		{
			pEvent(eState.Hide);
			return;
		}
		data.lastLoginDate = today;
		data.totalLogin++;
		data.Save();

		DailyRewards rewards = (Instantiate(Resources.Load("Utilities/Prefabs/DailyRewards", typeof(GameObject))) as GameObject).GetComponent<DailyRewards>();
		rewards.mEvent = pEvent;
		// The stamps repeat after the last one: the first login gets stamp 0.
		StampData[] stamps = GameDatabase.active.dailyStamps;
		rewards.mItem = Item.LoadItemStamp(stamps[(data.totalLogin - 1) % stamps.Length].GetRandomItem());
		rewards.mItem.transform.parent = rewards.transform;
		// Opened from a dialog's callback, the reward stays current instead of the page under the dialog.
		DialogBox.mLastActivePage = null;
		Page.SetCurrentPage(rewards);
	}
}
