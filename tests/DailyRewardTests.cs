/*
 * Builds a bare UI world with coin and cash views and opens DailyRewards as the main menu does.
 * The tests check that the login reward is given once a day, that rewards are gated by the
 * "rewards" pref, that stamps cycle by login count, and that a stamp with several items gives each
 * of them. Every answer the rewards report is recorded in mAnswers, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DailyRewardTests
{
	Camera mCam;
	List<DailyRewards.eState> mAnswers = new List<DailyRewards.eState>();

	/// <summary>The main menu's top bar views, which the reward items pay into.</summary>
	void Build()
	{
		World.Fresh();
		mCam = World.UICamera();
		World.Create<CoinsView>("Coins", delegate(CoinsView c) { c.mText = c.gameObject.AddComponent<tk2dTextMesh>(); });
		World.Create<CashView>("Cash", delegate(CashView c) { c.mText = c.gameObject.AddComponent<tk2dTextMesh>(); });
	}

	/// <summary>Opens the rewards as Mainmenu does and takes the reward with Ok, if one is shown.</summary>
	bool Claim()
	{
		// If no page opens, Claim returns false, but the answer is still recorded in mAnswers.
		DailyRewards.ShowIfHasRewards(mAnswers.Add);
		DailyRewards rewards = Page.currentPage as DailyRewards;
		if (rewards == null)
			return false;
		EngineLoop.Step();
		World.Tap(mCam, rewards.mOk.transform.position);
		return true;
	}

	[Fact]
	public void The_daily_login_reward_is_given_once_a_day()
	{
		Build();
		// The "rewards" pref set to 1 turns the feature on. Without it the answer is Hide, as the
		// second test shows.
		PlayerPrefs.SetInt("rewards", 1);
		PlayerData player = PlayerData.defaultData;
		DailyRewards.ShowIfHasRewards(mAnswers.Add);
		DailyRewards rewards = (DailyRewards)Page.currentPage;
		Assert.Equal("+100", rewards.GetComponentInChildren<ExperienceItem>().mEXPLabel.text);
		Assert.Empty(mAnswers);

		World.Tap(mCam, rewards.mOk.transform.position);
		Assert.Equal(new[] { DailyRewards.eState.Ok }, mAnswers);
		Assert.Equal(600, player.experience);
		// After Ok the page is destroyed, and Unity's equality reports it as null.
		Assert.True(rewards == null);

		Assert.False(Claim());
		Assert.Equal(new[] { DailyRewards.eState.Ok, DailyRewards.eState.Hide }, mAnswers);
		// World.Restart reads the saved data again, so the experience and the login count must
		// have been persisted.
		World.Restart();
		Assert.Equal(600, PlayerData.defaultData.experience);
		Assert.Equal(1, PlayerData.defaultData.totalLogin);
	}

	[Fact]
	public void Rewards_need_the_feature_and_follow_the_login_count_through_the_stamps()
	{
		Build();
		PlayerData player = PlayerData.defaultData;
		Assert.False(Claim());
		Assert.Equal(new[] { DailyRewards.eState.Hide }, mAnswers);
		Assert.Equal(0, player.totalLogin);

		PlayerPrefs.SetInt("rewards", 1);
		int cash = player.cash;
		int days = GameDatabase.active.dailyStamps.Length + 2;
		for (int day = days; day > 0; day--)
		{
			// Each pass puts the last login one day later, from days ago down to yesterday, so
			// every Claim sees a new day.
			player.lastLoginDate = DateTime.Today.AddDays(-day).ToShortDateString();
			Assert.True(Claim());
		}
		// Stamps 1 and 3 are fertilizer; after the last stamp they come round again.
		Assert.Equal(cash + 10 + 30 + 10, player.cash);
		// Each of the days claims counted as one login.
		Assert.Equal(days, player.totalLogin);
		Assert.Equal(DateTime.Today.ToShortDateString(), player.lastLoginDate);
	}

	[Fact]
	public void A_stamp_of_several_items_gives_each_of_them()
	{
		World.Fresh();
		StampData stamp = GameDatabase.active.dailyStamps[2];
		// Fifty random draws together must produce exactly the stamp's item ids, with none missing
		// and none extra.
		Assert.Equal(stamp.itemIDs.OrderBy(i => i), Enumerable.Range(0, 50).Select(i => stamp.GetRandomItem().id).Distinct().OrderBy(i => i));
	}
}
