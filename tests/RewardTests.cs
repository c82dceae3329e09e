using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The character picker, the unlock panel and the rewards (daily reward, free gift, win prize,
/// challenges, the Sokoban challenge, the shop), played through the example.
/// </summary>
public class RewardTests
{
	/// <summary>
	/// Starts the game (after `saved` has written what an earlier play left behind, relaunching on
	/// it) and closes the in-house ad that a first session opens over the tutorial.
	/// </summary>
	static ExampleSession Play(int seed, Action saved = null)
	{
		// The constructor has already launched once and waited through the splash, so the
		// preferences exist before saved changes them.
		ExampleSession s = new ExampleSession(seed);
		if (saved != null) {
			// saved runs on the live session; PlayerPrefs.Save comes before Launch so the new
			// host, built on the same DataDir, starts from the values saved wrote.
			saved();
			PlayerPrefs.Save();
			s.Launch(seed);
		}
		// Runs after any relaunch, so the ad it closes is the one the last launch opened.
		s.Run("tap HouseAdPanel OnButtonClose");
		return s;
	}

	/// <summary>The rest of the first shown line that starts with "name: ", else null.</summary>
	static string Line(string view, string name)
	{
		// Text from `show` may end its lines with "\r"; the TrimEnd at the return strips it.
		foreach (string line in view.Split('\n')) {
			if (line.StartsWith(name + ": ")) {
				// Skips the name, the colon and the space: for "panels: TutorialPanel > ShopPanel"
				// and name "panels" it returns "TutorialPanel > ShopPanel". A field shown empty
				// gives "".
				return line.Substring(name.Length + 2).TrimEnd();
			}
		}
		// A field the view does not show gives null, which tests such as the one for newText check
		// with Assert.Null.
		return null;
	}

	[Fact]
	public void PickingACharacter()
	{
		using ExampleSession s = Play(1);
		// Opens on the character that plays, slot 28
		string view = s.Run("tap selectCharacterButton", "wait 0.5", "show");
		Assert.Equal("TutorialPanel > PickCharacterPanel", Line(view, "panels"));
		Assert.Equal("Blocky", Line(view, "nameText"));

		// Slot 27, Ninja, locked: a price and a buy button, no select or share
		view = s.Run("tap charactersScrollSnap ChangePage 27", "show");
		Assert.Equal("Ninja", Line(view, "nameText"));
		Assert.Equal("$ 0", Line(view, "priceText"));
		Assert.DoesNotContain("selectButton", Line(view, "buttons"));
		Assert.DoesNotContain("shareButton", Line(view, "buttons"));

		// The store answers unpaid: nothing unlocks
		view = s.Run("tap buyButton", "show");
		Assert.Equal("TutorialPanel > PickCharacterPanel", Line(view, "panels"));
		Assert.Contains("buyButton", Line(view, "buttons"));
		// The unlock flag is "unlock_" plus the lowercased name, as WinPrize builds it.
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_ninja", 0));

		// Focus an unlocked one and share it: a new round with it, then the share
		view = s.Run("tap charactersScrollSnap ChangePage 2", "show");
		Assert.Equal("Duck", Line(view, "nameText"));
		Assert.Contains("selectButton", Line(view, "buttons"));
		Assert.Contains("shareButton", Line(view, "buttons"));
		view = s.Run("tap shareButton", "wait 2.5", "show");
		Assert.Contains("player Duck,", Line(view, "world"));
		Assert.Contains("[share] Duck in #", s.Printed);

		// Select another one: the picker opens on the saved one
		view = s.Run("tap selectCharacterButton", "wait 0.5", "show");
		Assert.Equal("Duck", Line(view, "nameText"));
		view = s.Run("tap charactersScrollSnap ChangePage 1", "tap selectButton", "show");
		Assert.Equal("TutorialPanel", Line(view, "panels"));
		Assert.Contains("player Chicken,", Line(view, "world"));
		// The saved index is the slot the picker was on: page 1 here, page 27 for Ninja later.
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeyCharacterIndex));
	}

	[Fact]
	public void BuyingACharacterUnlocksIt()
	{
		using ExampleSession s = Play(1);
		StandardPurchasingModule.AllowPurchasesForTests = true;
		// The store gets ready only after the list has opened.
		Purchaser store = Singleton<GameManager>.Instance.GetComponent<Purchaser>();
		// The field is non-public, so it is cleared by reflection. With no controller the price
		// reads "N/A" until InitializePurchasing runs.
		typeof(Purchaser).GetField("storeController", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(store, null);
		string view = s.Run("tap selectCharacterButton", "wait 0.5", "tap charactersScrollSnap ChangePage 27", "show");
		Assert.Equal("N/A", Line(view, "priceText"));
		store.InitializePurchasing();
		view = s.Run("tap buyButton", "wait 0.5", "show");
		// The paid purchase replaces the picker with the unlock panel for the bought character.
		Assert.Equal("TutorialPanel > UnlockCharacterPanel", Line(view, "panels"));
		Assert.Equal("Ninja", Line(view, "characterName"));

		view = s.Run("tap closeButton", "tap selectCharacterButton", "wait 0.5", "tap charactersScrollSnap ChangePage 27", "show");
		Assert.Equal("Ninja", Line(view, "nameText"));
		Assert.Contains("selectButton", Line(view, "buttons"));
		// A bought character shows select and no buy button.
		Assert.DoesNotContain("buyButton", Line(view, "buttons"));
		view = s.Run("tap selectButton", "show");
		Assert.Contains("player Ninja,", Line(view, "world"));
		Assert.Equal(27, PlayerPrefs.GetInt(Constants.PrefKeyCharacterIndex));
	}

	[Fact]
	public void UnlockPanel()
	{
		// Enough coins for the prize, and today's daily reward already taken
		using ExampleSession s = Play(1, () => {
			PlayerPrefs.SetInt(Constants.PrefKeyNumCoins, 150);
			// Written with the invariant culture so the date reads back the same whatever culture
			// the machine uses.
			PlayerPrefs.SetString(Constants.PrefKeyLastReceivedDailyRewardDate, Convert.ToString(UnbiasedTime.Instance.Now(), CultureInfo.InvariantCulture));
		});
		string view = s.Run("key U", "wait 0.5", "show");
		Assert.Equal("TutorialPanel > UnlockCharacterPanel", Line(view, "panels"));
		Assert.Equal("Sunflower", Line(view, "characterName"));
		Assert.Equal("NEW", Line(view, "newText"));
		// The testing key U unlocks Sunflower at once and saves its flag.
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_sunflower"));

		view = s.Run("tap shareButton", "wait 2.5", "show");
		Assert.Equal("TutorialPanel", Line(view, "panels"));
		Assert.Contains("player Sunflower,", Line(view, "world"));
		Assert.Contains("[share] Sunflower in #", s.Printed);

		view = s.Run("key L", "wait 0.5", "show");
		// Key L shows a character not fixed by the test, so its name is read from the view.
		string name = Line(view, "characterName");
		view = s.Run("tap selectButton", "show");
		Assert.Equal("TutorialPanel", Line(view, "panels"));
		Assert.Contains("player " + name + ",", Line(view, "world"));

		// Unlocked already: no NEW; close goes back to the tutorial
		view = s.Run("key U", "wait 0.5", "show");
		Assert.Null(Line(view, "newText"));
		Assert.Equal("TutorialPanel", Line(s.Run("tap closeButton", "show"), "panels"));

		// After a finished round, closing the prize or the character it gives brings game over 2 back
		GameOverTests.Die(s, 0);
		// Closing the prize panel opened from game over 2 leaves GameOver2Panel as the only panel.
		view = s.Run("tap winPrizeButton", "tap closeButton", "show");
		Assert.Equal("GameOver2Panel", Line(view, "panels"));
		// Nine seconds covers opening the prize, the same 1 + 8 seconds WinPrize waits.
		view = s.Run("tap winPrizeButton", "tap openPrizeButton", "wait 9", "show");
		Assert.Equal("UnlockCharacterPanel", Line(view, "panels"));
		Assert.Equal("GameOver2Panel", Line(s.Run("tap closeButton", "show"), "panels"));
	}

	[Fact]
	public void DailyReward()
	{
		using ExampleSession s = Play(24);
		// The testing key offers a random streak: rows for days 39-42, day 42 a character
		string view = s.Run("key D", "wait 0.5", "show");
		Assert.Equal("TutorialPanel > DailyRewardPanel", Line(view, "panels"));
		// Seed 24 fixes the random streak at 41 days.
		Assert.Contains("DaysInARowText: 41 Days in a Row", view);
		// Each row prints its value line right before its day line, so a match across the newline
		// ties 80 to day 41. Line would see only the first row.
		Assert.Contains("RewardValueText: 80\nDaysInARowText: 41", view);
		Assert.Contains("RewardValueText: ????\nDaysInARowText: 42", view);

		view = s.Run("tap collectButton", "wait 3", "show");
		// The session starts with no coins, so the count equals the reward.
		Assert.Equal("80", Line(view, "numCoinsText"));
		Assert.DoesNotContain("collectButton", Line(view, "buttons"));
		Assert.Contains("continueButton", Line(view, "buttons"));

		// Day 28 gives a random character
		view = s.Run("tap continueButton", "key D", "wait 0.5", "show");
		Assert.Contains("RewardValueText: ????\nDaysInARowText: 28", view);
		view = s.Run("tap collectButton", "wait 0.5", "show");
		Assert.Equal("UnlockCharacterPanel", Line(view, "panels"));
		Assert.NotNull(Line(view, "characterName"));
	}

	[Fact]
	public void FreeGift()
	{
		// Saved on a phone set to English (United States), read once it is set to Thai.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is per-thread state shared with later tests; the finally restores it even
		// when an assert fails.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		try {
			FreeGiftSession();
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	void FreeGiftSession()
	{
		using ExampleSession s = Play(1);
		string view = s.Run("key G", "wait 3", "show");
		Assert.Contains("helicopter over cell (2, 2)", view);
		Assert.Contains("\n##  G  ##\n", view);
		view = s.Run("wait 1", "show");
		Assert.Equal("FreeGiftPanel", Line(view, "panels"));

		// A tap on the shaking box opens it no second time.
		view = s.Run("tap openGiftButton", "tap GiftBox", "wait 2.5", "show");
		string gift = Line(view, "numCoinsRewardedContainer");
		// The gift is random but at least 20. Starting from 0 coins, the coin count must then
		// equal it.
		Assert.True(int.Parse(gift) >= 20);
		Assert.Equal("Next Free Gift in 15m", Line(view, "timeLeftText"));
		Assert.Equal(gift, Line(s.Run("wait 3", "show"), "numCoinsText"));

		// th-TH uses the Thai Buddhist calendar by default, so a date read with this culture and
		// not the one it was written with would be off by years. The label still reading 15m shows
		// the saved time reads back right.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		view = s.Run("tap continueButton", "wait 1", "show");
		Assert.Equal("GameOver2Panel", Line(view, "panels"));
		Assert.Equal("Next Free Gift in 15m", Line(view, "freeGiftTimeLeftLabel"));
	}

	[Fact]
	public void WinPrize()
	{
		using ExampleSession s = Play(1, () => PlayerPrefs.SetInt(Constants.PrefKeyNumCoins, 150));
		string view = s.Run("key P", "wait 0.5", "show");
		Assert.Equal("TutorialPanel > WinPrizePanel", Line(view, "panels"));
		Assert.Equal("100", Line(view, "numCoinsToWinPrizeText"));
		// The 150 coins written by saved show here.
		Assert.Equal("150", Line(view, "numCoinsText"));

		view = s.Run("tap openPrizeButton", "wait 1", "show");
		Assert.DoesNotContain("openPrizeButton", Line(view, "buttons"));
		// Opening the prize takes its 100-coin price: 150 − 100 = 50.
		Assert.Equal(50, PlayerPrefs.GetInt(Constants.PrefKeyNumCoins));

		view = s.Run("wait 8", "show");
		Assert.Equal("UnlockCharacterPanel", Line(view, "panels"));
		string name = Line(view, "characterName");
		Assert.Equal("NEW", Line(view, "newText"));
		// The prize always unlocks a new character here, so its flag is 1.
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_" + name.ToLowerInvariant()));
	}

	[Fact]
	public void ChallengesList()
	{
		// Challenge 1 was finished just now; the next one waits 4 hours
		using ExampleSession s = Play(1, () => {
			PlayerPrefs.SetInt(Constants.PrefKeyNumCoins, 100);
			PlayerPrefs.SetInt(Constants.PrefKeyNumFinishedChallenges, 1);
			PlayerPrefs.SetString(Constants.PrefKeyLastFinishedChallengeDate, Convert.ToString(UnbiasedTime.Instance.Now(), CultureInfo.InvariantCulture));
		});
		string view = s.Run("tap challengesButton", "wait 0.5", "show");
		Assert.Equal("TutorialPanel > ChallengesListPanel", Line(view, "panels"));
		// Finished just now, the next challenge counts down the full 4 hours.
		Assert.Equal("Available in 4h 0m", Line(view, "idText"));
		Assert.Equal("Unlock 100", Line(view, "unlockButtonText"));
		Assert.Contains("unlockButton", Line(view, "buttons"));
		Assert.DoesNotContain("selectButton", Line(view, "buttons"));

		view = s.Run("tap unlockButton", "show");
		// Unlocking costs the whole 100 coins: 100 − 100 = 0.
		Assert.Equal("0", Line(view, "numCoinsText"));
		Assert.Equal("Challenge 2", Line(view, "idText"));
		Assert.Contains("selectButton", Line(view, "buttons"));
		// After a second the countdown gives way to "Available Now".
		Assert.Equal("Available Now", Line(s.Run("wait 1", "show"), "idText"));

		view = s.Run("tap challengesScrollSnap ChangePage 0", "show");
		Assert.Equal("Challenge 1/8", Line(view, "idText"));
		view = s.Run("tap selectButton", "wait 0.5", "show");
		Assert.Equal("SokobanChallengePanel", Line(view, "panels"));
		Assert.Equal("Challenge 1", Line(view, "challengeIdText"));
		// @ is the player, $ a box, . a switch, in the challenge's first row of floor.
		Assert.Contains("\n#@ $ .#\n", view);
	}

	[Fact]
	public void SokobanChallenge()
	{
		using ExampleSession s = Play(1);
		string view = s.Run("tap challengesButton", "wait 0.5", "tap selectButton", "tap quitButton", "show");
		// Quitting the challenge goes straight back to the tutorial.
		Assert.Equal("TutorialPanel", Line(view, "panels"));

		view = s.Run("tap challengesButton", "wait 0.5", "tap selectButton", "wait 0.5", "show");
		Assert.Equal("Challenge 1", Line(view, "challengeIdText"));
		Assert.Equal("Push every box onto a switch", Line(view, "instructionsPanel"));
		Assert.Contains("\n#@ $ .#\n", view);
		view = s.Run("key RightArrow", "wait 0.5", "key RightArrow", "wait 0.5", "show");
		// The first move steps next to the box and the second pushes it one cell; either move
		// hides the instructions.
		Assert.Contains("\n#  @$.#\n", view);
		Assert.Equal("2", Line(view, "numMovesText"));
		Assert.Null(Line(view, "instructionsPanel"));

		view = s.Run("tap undoButton", "show");
		// Undo takes back one move, the box included, and one from the count.
		Assert.Contains("\n# @$ .#\n", view);
		Assert.Equal("1", Line(view, "numMovesText"));
		view = s.Run("key RightArrow", "wait 0.5", "tap resetButton", "tap instructionsButton", "wait 1", "show");
		Assert.Contains("\n#@ $ .#\n", view);
		// Reset puts the level and the count back to their start; the instructions button shows
		// the panel again.
		Assert.Equal("0", Line(view, "numMovesText"));
		Assert.NotNull(Line(view, "instructionsPanel"));

		view = s.Run("key RightArrow", "wait 0.5", "key RightArrow", "wait 0.5", "key RightArrow", "wait 0.5", "show");
		// * is a box on a switch; with every box placed the challenge is won.
		Assert.Contains("\n#   @*#\n", view);
		Assert.Equal("Well done!", Line(view, "wonText"));
		// The helicopter picks the player up, then the reward can be collected
		view = s.Run("wait 8", "show");
		// The player is gone from the level once the helicopter has taken it.
		Assert.Contains("\n#    *#\n", view);
		Assert.Equal("collectRewardButton", Line(view, "buttons"));
		view = s.Run("tap collectRewardButton", "wait 3", "show");
		Assert.Equal("50", Line(view, "numCoinsText"));
		Assert.Equal("Next Challenge in 4h 0m", Line(view, "infoText"));
		// Collecting counts the challenge as finished and starts the 4-hour wait for the next.
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges));

		view = s.Run("tap continueButton", "show");
		Assert.Equal("TutorialPanel", Line(view, "panels"));
		// The maze legend (". dot") has replaced the Sokoban one (". switch").
		Assert.Contains("# wall, . dot", view);
	}

	[Fact]
	public void Shop()
	{
		using ExampleSession s = Play(1);
		string view = s.Run("tap shopButton", "show");
		Assert.Equal("TutorialPanel > ShopPanel", Line(view, "panels"));
		Assert.Equal("$ 0", Line(view, "priceText"));
		Assert.Equal("2000 coins", Line(view, "buyCoinsDescText"));

		// Unpaid: no thank-you, no coins
		view = s.Run("tap buyCoinsButton", "wait 1", "show");
		Assert.Equal("TutorialPanel > ShopPanel", Line(view, "panels"));
		// Without AllowPurchasesForTests the store does not pay, so no coins arrive.
		Assert.Equal("0", Line(view, "numCoinsText"));

		view = s.Run("tap watchAdButton", "wait 3", "show");
		Assert.Contains("[ad] rewardedVideo", s.Printed);
		// A watched rewarded video adds 10 coins.
		Assert.Equal("10", Line(view, "numCoinsText"));

		StandardPurchasingModule.AllowPurchasesForTests = true;
		view = s.Run("tap buyCoinsButton", "show");
		Assert.Equal("TutorialPanel > ShopPanel > ThankYouPurchasingPanel", Line(view, "panels"));
		view = s.Run("tap claimButton", "wait 3", "show");
		Assert.Equal("TutorialPanel > ShopPanel", Line(view, "panels"));
		// 2000 bought coins on top of the 10 from the ad.
		Assert.Equal("2010", Line(view, "numCoinsText"));
		Assert.Equal(2010, PlayerPrefs.GetInt(Constants.PrefKeyNumCoins));
	}
}
