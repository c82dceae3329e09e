using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// One reward a calendar day. PrefKeyLastDailyRewardDaysInARow holds the streak of the reward on
/// offer: 1 at first and after a missed day, one more after a reward taken the day before. The
/// manager keeps the key set whenever availability is checked, so the panel shows and pays the
/// same streak.
/// </summary>
public class DailyRewardManager : MonoBehaviour {

	// Reward of each streak day, day 1 first; a negative value is a random character instead of
	// coins. Streaks longer than the table go round it again.
	public int[] dailyRewardValues;

	public bool IsDailyRewardAvailable() {
		UpdateDaysInARow();

		// Available when no reward was taken yet or the last one was taken on an earlier day.
		if(!PlayerPrefs.HasKey(Constants.PrefKeyLastReceivedDailyRewardDate) || DaysSinceLastReward() >= 1) {
			Debug.Log("Daily Reward Available!");
			return true;
		} else {
			Debug.Log("Daily Reward Not Available!");
			return false;
		}
	}

	public int GetDailyRewardValue(int daysInARow) {
		if(dailyRewardValues == null || dailyRewardValues.Length == 0) {
			return 0;
		}

		// Streak 1 is entry 0; with 7 entries, streak 8 is entry 0 again.
		int index = (Math.Max(daysInARow, 1) - 1) % dailyRewardValues.Length;
		return dailyRewardValues[index];
	}

	/// <summary>
	/// Stamps today and offers the next streak day; does nothing while no reward is available, so
	/// only one reward counts a day.
	/// </summary>
	public void ConsumeDailyReward() {
		if(IsDailyRewardAvailable()) {
			int daysInARow = PlayerPrefs.GetInt(Constants.PrefKeyLastDailyRewardDaysInARow, 1);
			PlayerPrefs.SetInt(Constants.PrefKeyLastDailyRewardDaysInARow, daysInARow + 1);

			//Save timestamp
			DateTime now = UnbiasedTime.Instance.Now();
			PlayerPrefs.SetString(Constants.PrefKeyLastReceivedDailyRewardDate, System.Convert.ToString(now, CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// The streak on offer starts again at 1 when no reward was taken yet or a whole day was
	/// missed; after a reward taken yesterday (or today) it stays as ConsumeDailyReward left it.
	/// </summary>
	void UpdateDaysInARow() {
		bool isNeverReceived = !PlayerPrefs.HasKey(Constants.PrefKeyLastReceivedDailyRewardDate);
		if(isNeverReceived || DaysSinceLastReward() > 1 || !PlayerPrefs.HasKey(Constants.PrefKeyLastDailyRewardDaysInARow)) {
			PlayerPrefs.SetInt(Constants.PrefKeyLastDailyRewardDaysInARow, 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Calendar days between the last reward's date and today, whatever the hours: a reward taken
	/// at 23:00 is a day old at 00:30.
	/// </summary>
	int DaysSinceLastReward() {
		// The date is stored and read back in the invariant culture's format, as GiftManager does.
		DateTime lastReceivedDate = System.Convert.ToDateTime(PlayerPrefs.GetString(Constants.PrefKeyLastReceivedDailyRewardDate), CultureInfo.InvariantCulture);
		return (int)UnbiasedTime.Instance.Now().Date.Subtract(lastReceivedDate.Date).TotalDays;
	}
}
