using UnityEngine;
using System;
using System.Globalization;

public class ChallengeManager : MonoBehaviour {

	public int minutesBetweenChallenges = 240;
	public int[] challengeRewardValues;

	/// <summary>
	/// The first challenge is available at once; each later one once the wait has passed since the
	/// last challenge was finished.
	/// </summary>
	public bool IsChallengeAvailable() {
		if(PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges, 0) == 0 || !PlayerPrefs.HasKey(Constants.PrefKeyLastFinishedChallengeDate)) {
			return true;
		}
		var secondsPassed = UnbiasedTime.Instance.Now().Subtract(LastFinishedChallengeDate()).TotalSeconds;
		return secondsPassed >= 60 * minutesBetweenChallenges;
	}

	// Empty when available, else as GiftManager.FreeGiftTimeSpanLeft shows it: "1h 21m" or "45m".
	public string ChallengeTimeSpanLeft() {
		string minLeft = string.Empty;
		if(!IsChallengeAvailable()) {
			DateTime neededDate = LastFinishedChallengeDate().AddMinutes(minutesBetweenChallenges);
			TimeSpan tsLeft = TimeSpan.FromMinutes(Math.Ceiling(neededDate.Subtract(UnbiasedTime.Instance.Now()).TotalMinutes));

			if(tsLeft.Hours > 0) {
				minLeft = string.Format("{0}h {1}m", tsLeft.Hours, tsLeft.Minutes);
			} else {
				minLeft = string.Format("{0}m", tsLeft.Minutes);
			}
		}
		return minLeft;
	}

	// Past the end of the table, the last value
	public int GetChallengeRewardValue(int index) {
		if(challengeRewardValues == null || challengeRewardValues.Length == 0) {
			return 0;
		}
		return challengeRewardValues[Mathf.Min(index, challengeRewardValues.Length - 1)];
	}

	/// <summary>
	/// Counts the challenge finished, starts the wait for the next one and stores its level.
	/// </summary>
	public void ConsumeChallenge() {
		int numFinished = PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges, 0);
		PlayerPrefs.SetInt(Constants.PrefKeyNumFinishedChallenges, numFinished + 1);
		PlayerPrefs.SetString(Constants.PrefKeyLastFinishedChallengeDate, Convert.ToString(UnbiasedTime.Instance.Now(), CultureInfo.InvariantCulture));
		PlayerPrefs.Save();

		PuzzleLoader.LoadNextSokobanLevel();
	}

	// Dates the last finished challenge a full wait back, so the next one is available now.
	public void CheatTimer() {
		DateTime waitedDate = UnbiasedTime.Instance.Now().AddMinutes(-minutesBetweenChallenges);
		PlayerPrefs.SetString(Constants.PrefKeyLastFinishedChallengeDate, Convert.ToString(waitedDate, CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	// The date is stored and read back in the invariant culture's format, as GiftManager does.
	DateTime LastFinishedChallengeDate() {
		return Convert.ToDateTime(PlayerPrefs.GetString(Constants.PrefKeyLastFinishedChallengeDate), CultureInfo.InvariantCulture);
	}
}
