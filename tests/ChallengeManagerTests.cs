/*
 * Checks the wait between challenges: finishing one counts it, saves the next level and locks the
 * next challenge until the set minutes pass or CheatTimer is called.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class ChallengeManagerTests
{
	/// <summary>
	/// Each manager gets a fresh random data folder after Engine.Reset, so no files carry over
	/// between tests; the 90-minute wait is what shows as "1h 30m" below.
	/// </summary>
	static ChallengeManager NewChallengeManager()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(Application.persistentDataPath);
		ChallengeManager manager = new GameObject("GameManager").AddComponent<ChallengeManager>();
		manager.minutesBetweenChallenges = 90;
		return manager;
	}

	[Fact]
	public void NextChallengeWaitsAfterOneIsFinished()
	{
		ChallengeManager manager = NewChallengeManager();
		Assert.True(manager.IsChallengeAvailable());
		Assert.Equal(string.Empty, manager.ChallengeTimeSpanLeft());

		manager.ConsumeChallenge();
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges));
		Assert.Equal(string.Join("\n", PuzzleLoader.GetAllLevelsCollection().levels[1].lines), PlayerPrefs.GetString(Constants.PrefKeySokobanNextLevel));
		Assert.False(manager.IsChallengeAvailable());
		Assert.Equal("1h 30m", manager.ChallengeTimeSpanLeft());

		// The wait has passed
		PlayerPrefs.SetString(Constants.PrefKeyLastFinishedChallengeDate, Convert.ToString(UnbiasedTime.Instance.Now().AddMinutes(-91), CultureInfo.InvariantCulture));
		// A finish date 91 minutes back, one minute past the wait and in the invariant-culture
		// text the manager reads, opens the next challenge.
		Assert.True(manager.IsChallengeAvailable());
	}

	[Fact]
	public void CheatTimerMakesTheNextChallengeAvailableNow()
	{
		ChallengeManager manager = NewChallengeManager();
		manager.ConsumeChallenge();
		Assert.False(manager.IsChallengeAvailable());

		manager.CheatTimer();
		Assert.True(manager.IsChallengeAvailable());
	}
}
