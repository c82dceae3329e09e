/*
 * Gates a timed free gift with a saved timestamp and a saved step index. Step i waits
 * freeGiftSpans[i] minutes, or 360 past the end of the array, and pays freeGiftValues[i], or a
 * random multiple of 5 past the end. RequestFreeGift announces the value through the
 * "RequestFreeGift" event without changing state. ConsumeFreeGift then advances the step and
 * stamps the time, so the shown value comes from the step before consumption. All times come from
 * UnbiasedTime.Instance.Now().
 */
using UnityEngine;
using System;
using System.Globalization;

public class GiftManager : MonoBehaviour {

	public int[] freeGiftSpans;
	public int[] freeGiftValues;
	public int minGiftValue = 50;
	public int maxGiftValue = 100;

	public bool IsFreeGiftAvailable() {
		DateTime lastReceivedFreeGiftDate = LastReceivedFreeGiftDate();
		var secondsPassed = UnbiasedTime.Instance.Now().Subtract(lastReceivedFreeGiftDate).TotalSeconds;
		// Elapsed seconds are compared with span minutes times 60; for example, a 30-minute span
		// needs 1800 seconds.
		if(secondsPassed >= 60 * MinutesRequiredForNextFreeGift()) {
			Debug.Log("New Free Gift Available!");
			return true;
		} else {
			Debug.Log("New Free Gift Not Available!");
			return false;
		}
	}

	public string FreeGiftTimeSpanLeft() {
		string minLeft = string.Empty;
		// Returns an empty string while a gift is available.
		if(!IsFreeGiftAvailable()) {
			System.DateTime now = UnbiasedTime.Instance.Now();
			var lastReceivedFreeGiftDate = LastReceivedFreeGiftDate();
			var neededDate = lastReceivedFreeGiftDate.AddMinutes(MinutesRequiredForNextFreeGift());
			// Rounded up to whole minutes: 1h 20m 30s shows "1h 21m", 1h 59m 30s "2h 0m" and 30s "1m".
			System.TimeSpan tsLeft = TimeSpan.FromMinutes(Math.Ceiling(neededDate.Subtract(now).TotalMinutes));

			if(tsLeft.Hours > 0) {
				//Show only hours and minutes
				minLeft = string.Format("{0}h {1}m", tsLeft.Hours, tsLeft.Minutes);
			} else {
				minLeft = string.Format("{0}m", tsLeft.Minutes);
			}
		}
		return minLeft;
	}

	public void RequestFreeGift() {
		if(IsFreeGiftAvailable()) {
			int spanIndex = PlayerPrefs.GetInt(Constants.PrefKeyLastFreeGiftSpanIndex, 0);

			//Call event get number of coins to show
			EventManager.TriggerEvent("RequestFreeGift", GetGiftValue(spanIndex));
		}
	}

	public void ConsumeFreeGift() {
		if(IsFreeGiftAvailable()) {
			int spanIndex = PlayerPrefs.GetInt(Constants.PrefKeyLastFreeGiftSpanIndex, 0);
			//Increase span index
			PlayerPrefs.SetInt(Constants.PrefKeyLastFreeGiftSpanIndex, spanIndex + 1);

			//Save timestamp
			DateTime now = UnbiasedTime.Instance.Now();
			PlayerPrefs.SetString(Constants.PrefKeyLastReceivedFreeGiftDate, System.Convert.ToString(now, CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}
	}

	int GetGiftValue(int spanIndex) {
		int giftValue = 0;

		if(spanIndex < freeGiftValues.Length) {
			giftValue = freeGiftValues[spanIndex];
		} else {
			// The int upper bound is exclusive, giving 50 to 99. Integer division then rounds down
			// to a multiple of 5, for example 73 becomes 14 * 5 = 70, giving 50 to 95.
			giftValue = UnityEngine.Random.Range(minGiftValue, maxGiftValue);
			giftValue = Mathf.RoundToInt(giftValue / 5) * 5;
		}
		return giftValue;
	}

	int MinutesRequiredForNextFreeGift() {
		int minutesNeeded = -1;

		int spanIndex = PlayerPrefs.GetInt(Constants.PrefKeyLastFreeGiftSpanIndex, 0);
		if(spanIndex < freeGiftSpans.Length) {
			minutesNeeded = freeGiftSpans[spanIndex];
		} else {
			minutesNeeded = 360;
		}
		return minutesNeeded;
	}

	DateTime LastReceivedFreeGiftDate() {
		// The first read saves the current time, so even an availability check starts the first
		// span's clock.
		if(PlayerPrefs.HasKey(Constants.PrefKeyLastReceivedFreeGiftDate)) {
			// The date is stored and read back in the invariant culture's format, whatever the
			// device's language or region.
			return System.Convert.ToDateTime(PlayerPrefs.GetString(Constants.PrefKeyLastReceivedFreeGiftDate), CultureInfo.InvariantCulture);
		} else {
			//Save now as first time
			System.DateTime now = UnbiasedTime.Instance.Now();
			PlayerPrefs.SetString(Constants.PrefKeyLastReceivedFreeGiftDate, System.Convert.ToString(now, CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
			return now;
		}
	}
}
