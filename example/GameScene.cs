/*
 * Builds the game scene's objects in a fixed order: the cameras, the shared particle prefabs, the
 * UI, sound and weather, then the GameManager object with its map managers and timers. The hit
 * particle and explosion are made once and handed to every user, so they all spawn the same
 * prefabs. The scenery is made only for the Pacman map and copied by reflection to the Sokoban and
 * free gift maps, so the Pacman map must be themed first. Each Placeholders.Fill call comes after
 * the explicit assignments, because Fill only touches fields that are still empty.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene 1, the game, as the engine would load it: the cameras, the UI with its panels, the sound
/// and weather managers, the leaderboard and ads objects, and the GameManager object with the map
/// managers, the store, the reward managers and the spawning timers, given the prefabs they spawn
/// and the values that make the game.
/// </summary>
public static class GameScene
{
	// The UI sits far from the maps, so the characters shown on panels never touch the maze.
	static readonly Vector3 CanvasPosition = new Vector3(0, -10000, 0);

	public static void Build()
	{
		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<SmoothFollow>();
		mainCamera.AddComponent<Grayscale>().enabled = false;
		mainCamera.AddComponent<CameraShake>();
		// The camera sits behind the start cell, with cells 1.6 apart: (7, 13) gives x = 11.2, z =
		// 20.8 - 10 = 10.8, at height 20, looking down at 60 degrees.
		mainCamera.transform.position = new Vector3(Prefabs.PlayerStartCell.x * 1.6f, 20, Prefabs.PlayerStartCell.y * 1.6f - 10);
		mainCamera.transform.rotation = Quaternion.Euler(60, 0, 0);

		GameObject backgroundCamera = new GameObject("Background Camera");
		backgroundCamera.AddComponent<Camera>();
		// Not one-shot, so the star field loops and has no AutoDestructShuriken.
		backgroundCamera.AddComponent<BackgroundController>().starFieldParticlePrefab = Prefabs.Particle("StarFieldParticle", 5f, false);

		// Shared by the UI and the bullet of the weapons, so both spawn the same prefab.
		GameObject hitParticle = Prefabs.Particle("HitParticle", 0.5f, true);
		GameObject explosion = Prefabs.Particle("ExplosionParticle", 1f, true);
		BuildUi(backgroundCamera, hitParticle);

		GameObject soundObj = new GameObject("SoundManager");
		SoundManager sound = soundObj.AddComponent<SoundManager>();
		sound.efxSource = soundObj.AddComponent<AudioSource>();
		// Runs after efxSource is set, so that field is kept; any other empty art field, such as a
		// clip, gets a blank named after the field.
		Placeholders.Fill(sound);

		WeatherManager weather = new GameObject("WeatherManager").AddComponent<WeatherManager>();
		weather.snowParticlePrefab = Prefabs.Particle("SnowParticle", 5f, false);
		weather.rainParticlePrefab = Prefabs.Particle("RainParticle", 5f, false);

		new GameObject("GCManager").AddComponent<GCManager>();
		new GameObject("UnityAdsInitializer").AddComponent<UnityAdsInitializer>();

		BuildGameManager(hitParticle, explosion);
	}

	static void BuildUi(GameObject backgroundCamera, GameObject hitParticle)
	{
		GameObject uiObj = new GameObject("UIManager");
		UIManager ui = uiObj.AddComponent<UIManager>();
		ui.panelNamesStack = new List<string>();
		ui.bkgCamera = backgroundCamera;
		// Part reuses a descendant of that name if there is one, otherwise it adds a new child.
		// Here uiObj is new, so a new child is made.
		ui.uiCanvas = Placeholders.Part(uiObj.transform, "Canvas");
		ui.uiCanvas.transform.position = CanvasPosition;
		ui.weatherCanvas = Placeholders.Part(uiObj.transform, "WeatherCanvas");
		ui.weatherCanvas.transform.position = CanvasPosition;
		Transform canvas = ui.uiCanvas.transform;

		ui.scoreStat = Placeholders.Part(canvas, "ScoreStat");
		ui.scoreText = Placeholders.Part(ui.scoreStat.transform, "scoreText").AddComponent<Text>();
		ui.bestScoreText = Placeholders.Part(ui.scoreStat.transform, "bestScoreText").AddComponent<Text>();
		ui.coinStat = Placeholders.Part(canvas, "CoinStat");
		ui.numCoinsText = Placeholders.Part(ui.coinStat.transform, "numCoinsText").AddComponent<Text>();
		GameObject pauseButton = Placeholders.Part(canvas, "PauseButton");
		pauseButton.AddComponent<RawImage>();
		ui.pauseButton = pauseButton.AddComponent<Button>();
		// The lambda looks up the GameManager only when the button is clicked, so it does not
		// matter that BuildGameManager runs later in Build.
		ui.pauseButton.onClick.AddListener(() => Singleton<GameManager>.Instance.PauseGame());
		ui.resumeCountText = Placeholders.Part(canvas, "resumeCountText").AddComponent<Text>();
		ui.resumeCountText.gameObject.SetActive(false);

		ui.mazeNumberText = Engine.NewPrefab("MazeNumberText");
		ui.mazeNumberText.AddComponent<TextMesh>();
		// The text goes three units left of the start cell: x = 11.2 - 3 = 8.2, z = 20.8.
		ui.mazeNumberText.transform.localPosition = new Vector3(Prefabs.PlayerStartCell.x * 1.6f - 3f, 0.5f, Prefabs.PlayerStartCell.y * 1.6f);

		ui.fireCrackerParticlePrefab = Prefabs.Particle("FireCrackerParticle", 1f, true);
		ui.hitParticlePrefab = hitParticle;
		ui.slashParticlePrefab = Prefabs.Particle("SlashParticle", 0.5f, true);
		ui.pixelExplosionParticlePrefab = Prefabs.Particle("PixelExplosionParticle", 1f, true);
		ui.coinImagePrefab = Engine.NewPrefab("CoinImage");
		ui.coinImagePrefab.AddComponent<RawImage>();

		// The panels are given before Fill, so the fields they set are no longer empty and are not
		// replaced with placeholders.
		PanelPrefabs.Build(ui);
		Placeholders.Fill(ui);
	}

	static void BuildGameManager(GameObject hitParticle, GameObject explosion)
	{
		GameObject obj = new GameObject("GameManager");
		GameManager game = obj.AddComponent<GameManager>();
		game.playerPrefabs = Prefabs.Characters();
		// A swipe from ExampleHost moves 400 pixels, well over this 50, so each one counts as a
		// swipe.
		game.gestureSetting = new InputController.GestureSettings { minSwipeDistance = 50f };
		game.numCoinsToWinPrize = 100;
		game.numCoinsRewardedForWatchAd = 10;
		game.numCoinsToUnlockNextSokobanChallenge = 100;
		game.minDotsToSpawnCoins = 15;
		game.numGameOverToShowInterstitialAd = 3;

		PacmanMapManager pacman = obj.AddComponent<PacmanMapManager>();
		// Passing null makes this map the one whose scenery is built; the two maps below copy from
		// it.
		Themes(pacman, null);
		pacman.enemiesPrefabs = Prefabs.Enemies();
		pacman.dotPrefab = Prefabs.Dot();
		pacman.powerupPrefab = Prefabs.PowerUp();
		pacman.coinPrefab = Prefabs.Coin();
		pacman.teleportPrefab = Prefabs.Teleport();
		pacman.fruitPrefabs = Prefabs.Fruits();
		pacman.weaponPrefabs = Prefabs.Weapons(hitParticle, explosion);
		pacman.obstaclePrefabs = Prefabs.Obstacles();
		// The map manager takes an array, but it holds a single missile.
		pacman.missilePrefabs = new GameObject[] { Prefabs.Missile(explosion) };
		pacman.missileTargetPrefab = Prefabs.MissileTarget();

		GameObject helicopter = Prefabs.Helicopter();
		SokobanMapManager sokoban = obj.AddComponent<SokobanMapManager>();
		// The copied fields hold references, so all three maps share the same scenery prefab
		// objects instead of having copies of their own.
		Themes(sokoban, pacman);
		sokoban.woodBoxPrefab = Prefabs.WoodBox();
		sokoban.switchPrefab = Prefabs.Switch();
		// The same helicopter prefab is also used as the free gift's helicopterPrefab.
		sokoban.pickupPlane = helicopter;

		FreeGiftMapManager freeGift = obj.AddComponent<FreeGiftMapManager>();
		Themes(freeGift, pacman);
		freeGift.helicopterPrefab = helicopter;
		freeGift.giftBoxPrefab = Prefabs.GiftBox();

		obj.AddComponent<Purchaser>();
		obj.AddComponent<TakeScreenshot>();
		obj.AddComponent<NativeShare>();

		// A new challenge every 4 hours (or at once for coins); later ones pay more.
		ChallengeManager challenges = obj.AddComponent<ChallengeManager>();
		challenges.minutesBetweenChallenges = 240;
		challenges.challengeRewardValues = new int[] { 50, 60, 70, 80, 90, 100 };

		// A week of daily rewards; the seventh day gives a random character.
		obj.AddComponent<DailyRewardManager>().dailyRewardValues = new int[] { 20, 30, 40, 50, 60, 80, -1 };

		// The first free gift is there at once, the later ones after longer waits (minutes).
		GiftManager gifts = obj.AddComponent<GiftManager>();
		// Both arrays have six entries and are written in the same order, so a gift's wait and its
		// value are at the same position.
		gifts.freeGiftSpans = new int[] { 0, 15, 30, 60, 120, 240 };
		gifts.freeGiftValues = new int[] { 50, 30, 40, 50, 60, 80 };
		gifts.minGiftValue = 50;
		gifts.maxGiftValue = 100;

		// Seconds between tries, each spawning with a chance of 9 in 10, while a round runs.
		obj.AddComponent<MissileSpawningTimer>().spawningRate = 12f;
		obj.AddComponent<ObstaclesSpawningTimer>().spawningRate = 8f;
		obj.AddComponent<WeaponsSpawningTimer>().spawningRate = 10f;
		obj.AddComponent<FruitsSpawningTimer>().spawningRate = 10f;
	}

	/// <summary>
	/// The scenery of the four themes, the logo and the bird, shared by the three maps: made for
	/// the first, copied to the others.
	/// </summary>
	static void Themes(MapManager map, MapManager madeFor)
	{
		if (madeFor != null) {
			// GetFields() with no flags returns only public fields, and only those that MapManager
			// has. Fields that belong to one map alone, such as woodBoxPrefab or giftBoxPrefab,
			// are not copied and are set by the caller.
			foreach (System.Reflection.FieldInfo field in typeof(MapManager).GetFields()) {
				if (field.FieldType == typeof(GameObject) || field.FieldType == typeof(GameObject[])) {
					field.SetValue(map, field.GetValue(madeFor));
				}
			}
			// A copied map skips the rest of the method, so no second set of scenery prefabs is
			// made.
			return;
		}
		map.logoPrefab = Prefabs.Scenery("Logo");
		// The logo is moved to its own spot in the map's local space rather than left at the
		// origin.
		map.logoPrefab.transform.localPosition = new Vector3(-4f, 0f, 21.6f);
		map.birdPrefab = Prefabs.Bird();
		// Each theme has a list of grounds, a list of trees or objects, and one road. Winter and
		// autumn put a snowman or a pumpkin among the trees.
		map.summerGroundsPrefabs = new GameObject[] { Prefabs.Scenery("SummerGround") };
		map.summerTreesPrefabs = new GameObject[] { Prefabs.Scenery("SummerTree"), Prefabs.Scenery("SummerBush") };
		map.summerRoadPrefab = Prefabs.Scenery("SummerRoad");
		map.winterGroundsPrefabs = new GameObject[] { Prefabs.Scenery("WinterGround") };
		map.winterTreesPrefabs = new GameObject[] { Prefabs.Scenery("WinterTree"), Prefabs.Scenery("Snowman") };
		map.winterRoadPrefab = Prefabs.Scenery("WinterRoad");
		map.autumnGroundsPrefabs = new GameObject[] { Prefabs.Scenery("AutumnGround") };
		map.autumnTreesPrefabs = new GameObject[] { Prefabs.Scenery("AutumnTree"), Prefabs.Scenery("Pumpkin") };
		map.autumnRoadPrefab = Prefabs.Scenery("AutumnRoad");
		// A plain road used in addition to the four theme roads.
		map.roadPrefab = Prefabs.Scenery("Road");
		map.quantumGroundsPrefabs = new GameObject[] { Prefabs.Scenery("QuantumGround") };
		map.quantumObjectsPrefabs = new GameObject[] { Prefabs.Scenery("QuantumCrystal") };
		map.quantumRoadPrefab = Prefabs.Scenery("QuantumRoad");
	}
}
