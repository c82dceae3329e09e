/*
 * Checks the daily reward streak kept in the preferences: one reward a day, the streak kept after
 * one day and started again at one after a missed day.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class DailyRewardManagerTests
{
	/// <summary>
	/// As asserted below, streak 1 pays 10 and streak 4 pays -1, the first and last of these
	/// values.
	/// </summary>
	static DailyRewardManager NewManager()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "dailyreward-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		var manager = new GameObject("GameManager").AddComponent<DailyRewardManager>();
		manager.dailyRewardValues = new int[] { 10, 20, 30, -1 };
		return manager;
	}

	/// <summary>
	/// The -100 default tells an unset streak apart from any real one.
	/// </summary>
	static int Streak()
	{
		return PlayerPrefs.GetInt(Constants.PrefKeyLastDailyRewardDaysInARow, -100);
	}

	// Stored the way the manager stores it (as GiftManager does).
	static void SetLastRewardDaysAgo(int days)
	{
		PlayerPrefs.SetString(Constants.PrefKeyLastReceivedDailyRewardDate, Convert.ToString(DateTime.Now.AddDays(-days), CultureInfo.InvariantCulture));
	}

	[Fact]
	public void FirstRewardIsStreakOneAndOnlyOnceADay()
	{
		var manager = NewManager();

		Assert.True(manager.IsDailyRewardAvailable());
		// By the time the check returns, an empty store holds streak 1, which pays 10.
		Assert.Equal(1, Streak());
		Assert.Equal(10, manager.GetDailyRewardValue(Streak()));

		manager.ConsumeDailyReward();
		Assert.False(manager.IsDailyRewardAvailable());
		// Collecting raises the stored streak to 2 and closes today's reward.
		Assert.Equal(2, Streak());

		// A second collect on the same day moves nothing.
		manager.ConsumeDailyReward();
		Assert.Equal(2, Streak());
	}

	[Fact]
	public void NextDayKeepsTheStreak()
	{
		var manager = NewManager();
		SetLastRewardDaysAgo(1);
		PlayerPrefs.SetInt(Constants.PrefKeyLastDailyRewardDaysInARow, 4);

		Assert.True(manager.IsDailyRewardAvailable());
		Assert.Equal(4, Streak());
		Assert.Equal(-1, manager.GetDailyRewardValue(4));

		manager.ConsumeDailyReward();
		Assert.Equal(5, Streak());
		Assert.False(manager.IsDailyRewardAvailable());
	}

	[Fact]
	public void MissedDayStartsAgainAtOne()
	{
		var manager = NewManager();
		SetLastRewardDaysAgo(2);
		PlayerPrefs.SetInt(Constants.PrefKeyLastDailyRewardDaysInARow, 4);

		Assert.True(manager.IsDailyRewardAvailable());
		// Two days since the last reward turns the stored 4 back into 1 during the check, since
		// the streak is set only after NewManager.
		Assert.Equal(1, Streak());

		manager.ConsumeDailyReward();
		Assert.Equal(2, Streak());
	}
}
