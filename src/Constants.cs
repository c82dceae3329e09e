/*
 * Names a fixed set of string keys for stored preferences and progress, grouped by topic: premium
 * status and play statistics, selected character and coins, audio and graphics toggles, free-gift
 * and daily-reward timing, challenge counts, the next Sokoban level, and rating and house-ad
 * counters.
 */
using UnityEngine;

public class Constants {
    /// <summary>
    /// Each value repeats its field name exactly, so the keys stay distinct only while no two
    /// strings are edited to match.
    /// </summary>
    public static string PrefKeyIsPremium = "PrefKeyIsPremium";
    public static string PrefKeyAllTimePlayCount = "PrefKeyAllTimePlayCount";
    public static string PrefKeyBestScore = "PrefKeyBestScore";
    public static string PrefKeyLastPlayDate = "PrefKeyLastPlayDate";

    public static string PrefKeyCharacterIndex = "PrefKeyCharacterIndex";
    public static string PrefKeyNumCoins = "PrefKeyNumCoins";

    public static string PrefKeyMusic = "PrefKeyMusic";
    public static string PrefKeySound = "PrefKeySound";
    public static string PrefKeyBatterySaving = "PrefKeyBatterySaving";
    public static string PrefKeyShadow = "PrefKeyShadow";
    public static string PrefKeyWeatherEffects = "PrefKeyWeatherEffects";

    /// <summary>
    /// These six keys split each reward into its own index or streak value, its last-received date
    /// and a flag for whether its time left was shown.
    /// </summary>
    public static string PrefKeyLastFreeGiftSpanIndex = "PrefKeyLastFreeGiftSpanIndex";
    public static string PrefKeyLastReceivedFreeGiftDate = "PrefKeyLastReceivedFreeGiftDate";
    public static string PrefKeyLastDailyRewardDaysInARow = "PrefKeyLastDailyRewardDaysInARow";
    public static string PrefKeyLastReceivedDailyRewardDate = "PrefKeyLastReceivedDailyRewardDate";
    public static string PrefKeyIsShownDailyRewardTimeLeft = "PrefKeyIsShownDailyRewardTimeLeft";
    public static string PrefKeyIsShownFreeGiftTimeLeft = "PrefKeyIsShownFreeGiftTimeLeft";

    public static string PrefKeyNumTotalChallenges = "PrefKeyNumTotalChallenges";
    public static string PrefKeyNumFinishedChallenges = "PrefKeyNumFinishedChallenges";
    public static string PrefKeyLastFinishedChallengeDate = "PrefKeyLastFinishedChallengeDate";

    public static string PrefKeySokobanNextLevel = "PrefKeySokobanNextLevel";

    public static string PrefKeyIsRatedGame = "PrefKeyIsRatedGame";
    public static string PrefKeyNumOpenStoreHouseAd = "PrefKeyNumOpenStoreHouseAd";

    public static string PrefKeyNumCloseHouseAd = "PrefKeyNumCloseHouseAd";
}
