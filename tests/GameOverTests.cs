/*
 * Drives the example game through ExampleSession scripts of waits, key presses, taps and "show"
 * dumps, and checks the text view, the printed log and the saved preferences. GameManager state is
 * read and set through its singleton. Die brings up a game-over panel with a chosen score, and
 * Launch restarts the game in the same session so saved settings can be checked afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Played through the example: death and the two game-over panels, pause, options, the rate
/// prompt and the in-house ad, sound settings, and ads.
/// </summary>
public class GameOverTests
{
	/// <summary>
	/// Views end their lines with Environment.NewLine, so matching a panel list up to Nl shows that
	/// no further panel is stacked on it.
	/// </summary>
	static readonly string Nl = Environment.NewLine;

	static GameManager Game { get { return Singleton<GameManager>.Instance; } }

	/// <summary>
	/// Once the player has dropped in, starts the round, gives it that score and lets the player
	/// die; returns the view when the game-over panel is up.
	/// </summary>
	internal static string Die(ExampleSession s, int score)
	{
		// The score is written after the round starts and before the death, so the game-over
		// panels report exactly this value.
		s.Run("wait 1.5", "key UpArrow");
		Game.score = score;
		Game.pacmanMapManager.player.Die();
		return s.Run("wait 2.5", "show");
	}

	[Fact]
	public void Death()
	{
		using var s = new ExampleSession(8);
		s.Run("key N");
		string offer = Die(s, 60);
		Assert.Contains("panels: GameOver1Panel" + Nl, offer);
		Assert.Contains("useCoinsButtonText: Yes, Use 3 coins", offer);
		// The countdown drops one per second: 9 when the panel is up, 6 three seconds later, and
		// eight more seconds run it out into GameOver2Panel.
		Assert.Contains("countDownText: 9", offer);
		Assert.Contains("countDownText: 6", s.Run("wait 3", "show"));
		Assert.Contains("panels: GameOver2Panel", s.Run("wait 8", "show"));

		// A skipped ad lets the countdown run on to game over 2.
		s.Run("key N");
		Die(s, 60);
		// ResultForTests is static, so it is set back to Finished before the next death, whose ad
		// must count as watched.
		Advertisement.ResultForTests = ShowResult.Skipped;
		Assert.Contains("panels: GameOver2Panel", s.Run("tap watchAdButton", "wait 10", "show"));
		Advertisement.ResultForTests = ShowResult.Finished;

		s.Run("key N");
		Die(s, 60);
		string revived = s.Run("tap watchAdButton", "show");
		Assert.Contains("[ad] rewardedVideo", s.Printed);
		Assert.Contains("panels: " + Nl, revived);
		Assert.Contains("buttons: PauseButton" + Nl, revived);
		Assert.Contains("round playing", revived);
		Assert.False(Game.pacmanMapManager.player.IsDead());
	}

	[Fact]
	public void GameOver2()
	{
		using var s = new ExampleSession(9);
		s.Run("tap bkgPanel/closeButton");
		// A long-time player with a new best gets the rate button.
		Game.allTimeReplayCount = 25;
		Game.numMazesFinished = 2;
		string over = Die(s, 250);
		Assert.Contains("panels: GameOver2Panel" + Nl, over);
		Assert.Contains("scoreText: Score: 250", over);
		Assert.Contains("bestScoreText: Best: 250", over);
		Assert.Contains("mazesText: Mazes: 2", over);
		// The whitespace on both sides makes shareButton match only as a whole listed name.
		Assert.Matches(@" shareButton\s", over);
		s.Run("tap shareButton", "tap leaderboardButton", "tap rateButton", "tap replayButton");
		Assert.Contains("My best is 250! | " + s.DataDir + "/Screenshots/GameOver.png", s.Printed);
		Assert.Contains("[leaderboard] best 250", s.Printed);
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=", s.Printed);
		// Replay first lays LoadingPanel over GameOver2Panel; four seconds later the tutorial is
		// up and the new round is waiting.
		Assert.Contains("panels: GameOver2Panel > LoadingPanel" + Nl, s.Run("show"));
		string next = s.Run("wait 4", "show");
		Assert.Contains("panels: TutorialPanel", next);
		Assert.Contains("round waiting", next);
		// One that does not beat the best gets no rate button.
		over = Die(s, 20);
		Assert.Contains("panels: GameOver2Panel" + Nl, over);
		Assert.DoesNotContain("rateButton", over);

		s.Launch(9);
		Assert.Contains("bestScoreText: 250", s.Run("show"));
	}

	[Fact]
	public void Pause()
	{
		using var s = new ExampleSession(10);
		string paused = s.Run("tap bkgPanel/closeButton", "wait 1", "key UpArrow", "tap PauseButton", "show");
		Assert.Contains("panels: PausePanel" + Nl, paused);
		Assert.Contains("music quantumMusic stopped", paused);
		Assert.Contains("round paused", paused);
		// No missile target appears while paused.
		for (int i = 0; i < 20; i++) {
			string view = s.Run("wait 1", "show");
			// Only the map part above "legend:" is searched for the '+' mark, over twenty
			// one-second waits.
			Assert.DoesNotContain('+', view.Substring(0, view.IndexOf("legend:")));
		}
		s.Run("tap PausePanel");
		// Tapping the pause panel starts a resume count: 3 after half a second, then 2 and 1 a
		// second apart, and play with music again at 3.5 seconds.
		Assert.Contains("resumeCountText: 3", s.Run("wait 0.5", "show"));
		Assert.Contains("resumeCountText: 2", s.Run("wait 1", "show"));
		Assert.Contains("resumeCountText: 1", s.Run("wait 1", "show"));
		string playing = s.Run("wait 1", "show");
		Assert.DoesNotContain("resumeCountText", playing);
		Assert.Contains("panels: " + Nl, playing);
		Assert.Contains("music quantumMusic playing", playing);
		Assert.Contains("round playing", playing);
		// Sending OnApplicationPause(true) to GameManager, as Unity does when the app goes to the
		// background, pauses the round just like the button.
		string appPaused = s.Run("tap GameManager OnApplicationPause true", "show");
		Assert.Contains("panels: PausePanel" + Nl, appPaused);
		Assert.Contains("round paused", appPaused);
	}

	[Fact]
	public void Options()
	{
		using var s = new ExampleSession(10);
		Assert.Contains("weather rain, music rainMusic playing", s.Run("key N", "show"));
		Assert.Contains("musicToggle=on soundToggle=on batterySavingToggle=off shadowToggle=on weatherEffectsToggle=on", s.Run("tap optionsButton", "show"));
		Assert.Contains("weather none, music rainMusic playing", s.Run("tap weatherEffectsToggle", "show"));
		Assert.Contains("music rainMusic stopped", s.Run("tap musicToggle", "tap soundToggle", "tap batterySavingToggle", "tap shadowToggle", "show"));
		// The battery saving and shadow toggles leave these values in QualitySettings.
		Assert.Equal(2, QualitySettings.vSyncCount);
		Assert.Equal(7, QualitySettings.GetQualityLevel());
		Assert.Contains("versionText: Version 1.0", s.Run("tap creditsButton", "show"));

		TextWriter err = Console.Error;
		StringWriter log = new StringWriter();
		// Purchase and restore outcomes are written to standard error, which is captured for these
		// taps and then put back.
		Console.SetError(log);
		s.Run("tap CreditsPanel/closeButton", "tap removeAdsButton", "tap restorePurchasesButton", "tap OptionsPanel/closeButton");
		Console.SetError(err);
		Assert.Contains("Product: 'remove_ads', PurchaseFailureReason: PaymentDeclined", log.ToString());
		Assert.Contains("RestorePurchases continuing", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.PrefKeyIsPremium, 0));

		// With weather effects off the next mazes keep a clear sky, even in winter.
		string[] worlds = Enumerable.Range(0, 3).Select(i => s.Run("key N", "show").Split('\n').First(line => line.StartsWith("world"))).ToArray();
		// Each of the three new mazes yields its "world" line; all must be clear and at least one
		// must be winter, so winter is really covered.
		Assert.All(worlds, world => Assert.Contains("weather none", world));
		Assert.Contains(worlds, world => world.Contains("FOREST_WINTER"));

		s.Launch(10);
		// A restart brings back all five toggles as last set.
		Assert.Contains("musicToggle=off soundToggle=off batterySavingToggle=on shadowToggle=off weatherEffectsToggle=off", s.Run("tap optionsButton", "show"));
		s.Run("tap OptionsPanel/closeButton");
		// A second restart, after closing the options, still keeps battery saving on.
		s.Launch(10);
		Assert.Contains("batterySavingToggle=on", s.Run("tap optionsButton", "show"));
	}

	[Fact]
	public void RatePromptAndHouseAd()
	{
		using var s = new ExampleSession(20);
		// This session starts with the house ad over the tutorial; tapping its image opens the
		// other game's store page, counts the visit and closes the ad.
		Assert.Contains("panels: TutorialPanel > HouseAdPanel" + Nl, s.Run("show"));
		string closed = s.Run("tap appImage", "show");
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.anothergame", s.Printed);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeyNumOpenStoreHouseAd, 0));
		Assert.Contains("panels: TutorialPanel" + Nl, closed);

		Die(s, 301);
		// A score of 301 and a replay bring up the rate prompt four seconds later, offering 50
		// coins that accepting pays out.
		string asked = s.Run("tap replayButton", "wait 4", "show");
		Assert.Contains("panels: TutorialPanel > RatePanel" + Nl, asked);
		Assert.Contains("okButtonText: OK! +50", asked);
		string rated = s.Run("tap okButton", "wait 3", "show");
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=", s.Printed);
		Assert.Contains("panels: TutorialPanel" + Nl, rated);
		Assert.Contains("numCoinsText: 50", rated);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PrefKeyIsRatedGame, 0));
	}

	[Fact]
	public void SoundAndMusicFollowSettings()
	{
		using var s = new ExampleSession(21);
		s.Run("show");
		// Sound and music switched off (as the options toggles save them).
		PlayerPrefs.SetInt(Constants.PrefKeySound, 0);
		PlayerPrefs.SetInt(Constants.PrefKeyMusic, 0);
		string quiet = s.Run("key N", "wait 2", "show");
		Assert.Contains("sounds:" + Nl, quiet);
		Assert.Contains("music summerMusic stopped", quiet);

		// Heard from the player: full volume up to 20 units, then fading out to nothing at 100.
		PlayerPrefs.SetInt(Constants.PrefKeySound, 1);
		SoundManager sound = Singleton<SoundManager>.Instance;
		Vector3 at = Game.pacmanMapManager.player.transform.position;
		foreach (float distance in new float[] { 10, 36, 150 }) {
			// The offset is along z only, so each distance is exact; the volumes fit a straight
			// fall from 1 at 20 units to 0 at 100: at 36 units 1 - (36 - 20) / 80 = 0.80, and at
			// 150 it stays 0.
			sound.PlayClipAtPosition(sound.boomSound, at + new Vector3(0, 0, distance), 20, 100);
		}
		Assert.Contains("sounds: boomSound@1.00 boomSound@0.80 boomSound@0.00" + Nl, s.Run("show"));
	}

	[Fact]
	public void Ads()
	{
		using var s = new ExampleSession(22);
		Assert.True(Advertisement.isInitialized);

		// An interstitial after every third replay of the session, once past five replays in all.
		Func<int, int> replay = newRounds => {
			s.Run(Enumerable.Repeat("key N", newRounds).ToArray());
			Die(s, 0);
			s.Run("tap replayButton", "wait 4");
			// Counts "[ad] video" over the whole printed log, so each result is a running total,
			// not the ads of that one replay.
			return s.Printed.Split("[ad] video").Length - 1;
		};
		Assert.Equal(0, replay(1));
		Assert.Equal(1, replay(2));
		// With premium on, no further interstitial appears and the total stays at 1.
		PlayerPrefs.SetInt(Constants.PrefKeyIsPremium, 1);
		Assert.Equal(1, replay(2));
	}
}
