using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The maze round, played from the example: splash, round start, steering, dots and mazes, coins,
/// power-ups and enemies, the pieces that fall on the round, and the testing keys. Seed 1 gives a
/// maze where the player, from its start (7, 13), runs right to (7, 16) and up that corridor to (11, 16).
/// </summary>
public class MazeTests
{
	/// <summary>
	/// The maze the last `show` printed, bottom line (x = 0) first, so maze[x][y] is cell (x, y).
	/// </summary>
	static string[] Maze(string shown)
	{
		string[] lines = shown.Substring(0, shown.LastIndexOf("legend:")).TrimEnd().Split('\n');
		return lines.Skip(lines.Length - 31).Reverse().Select(line => line.TrimEnd('\r')).ToArray();
	}

	/// <summary>The cell of the player (P) on the last printed maze.</summary>
	static Vector2 Player(string shown)
	{
		string[] maze = Maze(shown);
		int x = System.Array.FindIndex(maze, line => line.Contains('P'));
		return new Vector2(x, x < 0 ? -1 : maze[x].IndexOf('P'));
	}

	[Fact]
	public void SplashThenTheGameScene()
	{
		using var s = new ExampleSession(1);
		s.Host = new ExampleHost(1, s.DataDir);
		Assert.Contains("splash: the logo drops in", s.Run("wait 3.5", "show"));
		string shown = s.Run("wait 1", "show");
		Assert.Contains("panels: TutorialPanel", shown);
		Assert.Contains("round waiting", shown);
		Assert.Equal(new Vector2(7, 13), Player(shown));
	}

	[Fact]
	public void ANewMazeRoundStartsWithTheFirstKeyOrSwipe()
	{
		using var s = new ExampleSession(1);
		string shown = s.Run("show");
		Assert.Contains("panels: TutorialPanel > HouseAdPanel", shown);
		Assert.Contains("world: QUANTUM, weather none, music quantumMusic playing, sky DarkBlue with stars, player Blocky, round waiting", shown);
		Assert.Contains("MazeNumberText: Maze 1", shown);
		// The first arrow key closes the tutorial and moves the player at once.
		shown = s.Run("tap closeButton", "key LeftArrow", "wait 0.3", "show");
		Assert.Contains("panels: \n", shown);
		Assert.Contains("round playing", shown);
		Assert.Equal(new Vector2(7, 12), Player(shown));
		// Later rounds, from the second play on, draw another theme, with its weather, music and sky,
		// and show the tutorial again.
		shown = s.Run("key N", "wait 1", "show");
		Assert.Contains("panels: TutorialPanel\n", shown);
		Assert.Contains("world: FOREST_AUTUMN, weather none, music summerMusic playing, sky Purple, player Blocky, round waiting", shown);
		Assert.Equal(new Vector2(7, 13), Player(shown));
		shown = s.Run("swipe right", "wait 0.3", "show");
		Assert.Contains("round playing", shown);
		Assert.Equal(new Vector2(7, 14), Player(shown));
	}

	[Fact]
	public void SteeringThroughTheMaze()
	{
		using var s = new ExampleSession(1);
		// Up is a wall at the start; pressed while running right, the turn waits for (7, 16), the
		// first cell with a way up, and the wall at the corridor's end stops the player.
		Assert.Equal(new Vector2(7, 15), Player(s.Run("tap closeButton", "key RightArrow", "key UpArrow", "wait 0.4", "show")));
		Assert.Equal(new Vector2(11, 16), Player(s.Run("wait 2.5", "show")));
		Assert.Equal(new Vector2(11, 16), Player(s.Run("wait 1", "show")));
		// The tunnel at the row's left end leads to its right end, and the run goes on from there.
		Player player = Singleton<GameManager>.Instance.pacmanMapManager.player;
		player.transform.localPosition = new Vector3(19 * 1.6f, 0, 2 * 1.6f);
		player.currentCell = new Vector2(19, 2);
		Assert.Equal(new Vector2(19, 2), Player(s.Run("show")));
		Assert.Equal(new Vector2(19, 25), Player(s.Run("key LeftArrow", "wait 1.3", "show")));
	}

	[Fact]
	public void DotsScoreAndTheLastDotBuildsTheNextMaze()
	{
		using var s = new ExampleSession(1);
		GameManager game = Singleton<GameManager>.Instance;
		Assert.Contains("scoreText: 2", s.Run("tap closeButton", "key RightArrow", "wait 1", "show"));
		Transform oldMaze = game.pacmanMapManager.mapHolder;
		game.mapDotsCollected = game.mapDotsTotal - 1;
		string shown = s.Run("key UpArrow", "wait 0.3", "show");
		Assert.Contains("MazeNumberText: Maze 2", shown);
		Assert.Contains("scoreText: 3", shown);
		Assert.Contains("panels: TutorialPanel", shown);
		Assert.Contains("round waiting", shown);
		Assert.True(oldMaze == null && game.pacmanMapManager.mapHolder != null);
		Assert.Equal(new Vector2(7, 13), Player(shown));
	}

	[Fact]
	public void CoinsAppearAfterEnoughDotsAndAreSaved()
	{
		using var s = new ExampleSession(1);
		GameManager game = Singleton<GameManager>.Instance;
		// Dots eaten elsewhere (at the start cell), all but the two the player eats on its way right.
		for (int i = 0; i < game.minDotsToSpawnCoins - 2; i++) {
			game.OnConsumedDot(new Vector3(7 * 1.6f, 0, 13 * 1.6f), 1);
		}
		Assert.DoesNotContain('$', string.Concat(Maze(s.Run("tap closeButton", "key RightArrow", "wait 0.45", "show"))));
		Assert.Contains('$', string.Concat(Maze(s.Run("wait 0.5", "show"))));
		// The coin, brought to the cell above the player, is eaten on the way up.
		Object.FindObjectOfType<Coin>().transform.localPosition = new Vector3(8 * 1.6f, 0, 16 * 1.6f);
		string shown = s.Run("key UpArrow", "wait 0.4", "show");
		Assert.Contains("pickupCoinSound", shown);
		Assert.Contains("numCoinsText: 1", shown);
		s.Launch();
		Assert.Contains("numCoinsText: 1", s.Run("show"));
	}

	[Fact]
	public void PowerUpsLetThePlayerEatEnemiesThatWanderChaseFleeAndRespawn()
	{
		using var s = new ExampleSession(1);
		PacmanMapManager map = Singleton<GameManager>.Instance.pacmanMapManager;
		System.Func<Enemy, int> distance = e => MiscUtil.ComputeCellDistance(e.currentCell, map.player.currentCell);
		// Far from the player, every enemy wanders off its start cell.
		s.Run("tap closeButton", "key RightArrow", "key UpArrow", "wait 1");
		Assert.DoesNotContain(map.enemies, e => !e.IsDead() && e.currentCell == e.startCell);
		// The player waits at (11, 16); an enemy in range comes for it.
		Enemy enemy = null;
		for (int i = 0; i < 900 && enemy == null; i++) {
			s.Run("wait 0.016");
			enemy = map.enemies.Find(e => !e.IsDead() && distance(e) <= 2);
		}
		Assert.NotNull(enemy);
		// Powered up, the player scares it: it turns back instead of stepping onto the player.
		Object.FindObjectOfType<PowerUp>().transform.position = map.player.transform.position;
		Assert.Contains("powerUpSound", s.Run("wait 0.8", "show"));
		Assert.False(enemy.IsDead());
		Assert.Equal(2, distance(enemy));
		// The player runs it down and eats it; it comes back at its start cell.
		s.Run("key RightArrow", "wait 0.5");
		Assert.True(enemy.IsDead());
		s.Run("wait 5.4");
		Assert.False(enemy.IsDead());
		Assert.Equal(enemy.startCell, enemy.currentCell);
	}

	[Fact]
	public void FruitsWeaponsObstaclesAndMissilesComeDuringTheRound()
	{
		using var s = new ExampleSession(1);
		// Up is a wall: the round starts and the player stays at its start.
		s.Run("tap closeButton", "key UpArrow");
		string seen = string.Empty, shows = string.Empty;
		for (int i = 0; i < 26; i++) {
			string shown = s.Run("wait 0.5", "show");
			shows += shown;
			seen += string.Concat(Maze(shown));
		}
		Assert.Contains('F', seen);
		Assert.True(seen.Contains('G') || seen.Contains('B'), "a gun or a bomb");
		Assert.Contains('X', seen);
		Assert.Contains('+', seen);
		Assert.Contains("boomSound@", shows);
		// A falling obstacle bounces off a powered-up player and kills one that is not.
		PacmanMapManager map = Singleton<GameManager>.Instance.pacmanMapManager;
		map.player.StartPowerUp(2f);
		map.SpawnRandomObstacle(7, 13);
		s.Run("wait 2");
		Assert.False(map.player.IsDead());
		map.SpawnRandomObstacle(7, 13);
		shows = s.Run("wait 3.5", "show");
		Assert.Contains("round over", shows);
		Assert.Contains("GameOver2Panel", shows);
		// A map with no fruits, weapons or obstacles: their spawn events pass quietly.
		map.fruitPrefabs = map.weaponPrefabs = map.obstaclePrefabs = new GameObject[0];
		EventManager.TriggerEvent("SpawnFruit");
		EventManager.TriggerEvent("SpawnWeapon");
		EventManager.TriggerEvent("SpawnObstable");
	}

	[Fact]
	public void TheTestingKeys()
	{
		using var s = new ExampleSession(1);
		PlayerPrefs.SetInt(Constants.PrefKeyNumFinishedChallenges, 1);
		Assert.Contains("panels: TutorialPanel > HouseAdPanel > UnlockCharacterPanel", s.Run("key U", "wait 0.1", "show"));
		Assert.Contains("characterName: Sunflower", s.Run("show"));
		Assert.Contains("> UnlockCharacterPanel", s.Run("tap closeButton", "key L", "show"));
		Assert.Contains("> DailyRewardPanel", s.Run("tap closeButton", "key D", "wait 0.1", "show"));
		int days = PlayerPrefs.GetInt(Constants.PrefKeyLastDailyRewardDaysInARow);
		Assert.InRange(days, 2, 41);
		Assert.Contains("DaysInARowText: " + days + " Days in a Row", s.Run("show"));
		Assert.Contains("> WinPrizePanel", s.Run("tap closeButton", "key P", "show"));
		// R revives the player: every panel closes and the stats show.
		string shown = s.Run("key R", "show");
		Assert.Contains("panels: \n", shown);
		Assert.Contains("scoreText: 0", shown);
		Assert.True(Singleton<GameManager>.Instance.pacmanMapManager.player.isRevivedOnce);
		// N builds a new maze and shows the tutorial.
		Transform maze = Singleton<GameManager>.Instance.pacmanMapManager.mapHolder;
		shown = s.Run("key N", "show");
		Assert.Contains("panels: TutorialPanel\n", shown);
		Assert.Contains("MazeNumberText: Maze 1", shown);
		Assert.True(maze == null);
		Assert.Contains("free gift map", s.Run("key G", "show"));
		// K plays a finished Sokoban challenge, S stores the next one.
		shown = s.Run("key K", "wait 0.1", "show");
		Assert.Contains("panels: SokobanChallengePanel", shown);
		Assert.Contains("challengeIdText: Challenge 1", shown);
		Assert.Contains("legend: # wall, . switch", shown);
		s.Run("key S");
		Assert.Equal(PuzzleLoader.GetAllLevelsCollection().levels[1].lines, PlayerPrefs.GetString(Constants.PrefKeySokobanNextLevel).Split('\n'));
	}
}
