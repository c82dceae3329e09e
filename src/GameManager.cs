/*
 * Runs the game session: it loads saved coins, best score and settings, builds each maze through
 * the Pacman map manager, and switches to Sokoban or free-gift maps by deleting the other maps
 * first. Swipes and keys go through OnSwipeOrKey to whichever map manager gameType selects. Named
 * EventManager events and purchase callbacks drive game over, spawning and unlock screens. Two
 * cell lists, built in ResetGame and updated as items are eaten or placed, decide where coins,
 * fruit, weapons, missiles and obstacles appear. Best score and the all-time play count are
 * written to PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;
using DG.Tweening;
using System.Collections.Generic;
using Prime31;
using UnityEngine.Advertisements;

public class GameManager : Singleton<GameManager> {

	/// <summary>
	/// GetPlayerPrefab never returns index 0 directly: a saved index of 0 means a random unlocked
	/// character from index 1 upward.
	/// </summary>
	public GameObject[] playerPrefabs;

	#region GAME TYPE
	public class GameType
	{
		public const int PACMAN = 0;
		public const int SOKOBAN = 1;
	}

	/// <summary>
	/// Selects which map manager receives input. NewGame and NewGameAndShare reset it to PACMAN,
	/// and NewSokobanMap sets SOKOBAN. NewFreeGiftMap leaves it unchanged.
	/// </summary>
	public int gameType;
	#endregion

	#region INPUT_CONTROLLER

	InputController inputController;
	public InputController.GestureSettings gestureSetting;

	#endregion

	#region VARIABLES
	[HideInInspector]
	public int allTimeReplayCount;
	[HideInInspector]
	public int sessionReplayCount;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public int bestScore;
	[HideInInspector]
	public int numMazesFinished;
	[HideInInspector]
	public int numCoins;
	[HideInInspector]
	public int mapDotsCollected;
	[HideInInspector]
	public int mapDotsTotal;
	[HideInInspector]
	public bool isFirstGameOver = true;
	[HideInInspector]
	public bool isGameOver;
	[HideInInspector]
	public bool isPaused;
	[HideInInspector]
	public bool isStarted;
	[HideInInspector]
	public bool shouldAskForRating;
	[HideInInspector]
	public bool isHighScore;
	public int numCoinsToWinPrize = 100;
	/// <summary>
	/// Passed to UIManager.BurstCoins when a rewarded video finishes.
	/// </summary>
	public int numCoinsRewardedForWatchAd = 10;
	public int numCoinsToUnlockNextSokobanChallenge = 100;
	#endregion

	#region MAP_VARIABLES

	[HideInInspector]
	public PacmanMapManager pacmanMapManager;
	[HideInInspector]
	public SokobanMapManager sokobanMapManager;
	[HideInInspector]
	public FreeGiftMapManager freeGiftMapManager;

	/// <summary>
	/// Empty road cells where pickups may spawn. It starts as the map's ' ' cells, grows when dots,
	/// coins or fruit are eaten, and shrinks when a coin, fruit or weapon is placed.
	/// </summary>
	List<Vector2> roadWithoutDotCellsList;
	/// <summary>
	/// Every walkable cell, ' ' or '.'. It is rebuilt only in ResetGame, so missiles and obstacles
	/// can land on any road cell, including cells that still hold a dot.
	/// </summary>
	List<Vector2> roadCellsList;
	/// <summary>
	/// A new coin spawns only while this compares equal to null, which with Unity's overloaded
	/// equality also holds after the coin's GameObject is destroyed.
	/// </summary>
	GameObject currentCoin;

	public int minDotsToSpawnCoins = 15;
	/// <summary>
	/// Dots eaten since the last coin pickup. It resets in OnConsumedCoin, not on spawn. With
	/// minDotsToSpawnCoins at 15, the 15th dot spawns a coin, and the next one needs that coin
	/// eaten and 15 more dots.
	/// </summary>
	int currentDotsCountToSpawnCoins;

	#endregion

	#region ADS_CAMPAIGN

	public int numGameOverToShowInterstitialAd = 2;

	#endregion

	/// <summary>
	/// This function is called when the script instance
	/// is being loaded.
	/// </summary>
	protected void Awake()
	{
		//Init
		pacmanMapManager = GetComponent<PacmanMapManager>();
		// All three managers must be on this same GameObject; Awake caches them before Start's
		// InitGame and NewGame use them.
		sokobanMapManager = GetComponent<SokobanMapManager>();
		freeGiftMapManager = GetComponent<FreeGiftMapManager>();

		gameType = GameType.PACMAN;
	}

	protected GameManager() { } // guarantee this will be always a singleton only - can't use the constructor!

	// Use this for initialization
	void Start () {

		// Starts the swipe-checking coroutine, which calls back with one direction per detected
		// swipe.
		inputController = new InputController(gestureSetting);
		StartCoroutine(inputController.CheckSwipes(
			() => OnSwipeOrKey(Character.Direction.LEFT),
				() => OnSwipeOrKey(Character.Direction.RIGHT),
				() => OnSwipeOrKey(Character.Direction.UP),
				() => OnSwipeOrKey(Character.Direction.DOWN)
		));

		// InitGame must come first, because it creates the cell lists that ResetGame clears and
		// loads bestScore before ResetScore refreshes the UI.
		InitGame();
		NewGame();
		//Init event listeners
		Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPPurchasedUnlockSuccessfully += OnPurchasedUnlockCharacter;
		// These purchase subscriptions are made in Start, which runs after OnEnable, and are
		// removed in OnDisable.
		Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPPurchasedCoinsSuccessfully += OnPurchasedCoins;
	}

	void OnEnable() {
		EventManager.StartListening("NewGame", NewGame);
		EventManager.StartListening("RequestFreeGift", OnRequestFreeGift);
		EventManager.StartListening("UnlockRandomCharacter", OnUnlockRandomCharacter);
		EventManager.StartListening("PlayerDead", OnPlayerDead);

		EventManager.StartListening("PlayerDead", OnPlayerDead);
		EventManager.StartListening("SpawnFruit", OnSpawningFruit);
		EventManager.StartListening("SpawnMissile", OnSpawningMissile);
		// Event names are matched as literal strings, so triggers must use this exact spelling.
		EventManager.StartListening("SpawnObstable", OnSpawningObstacle);
		EventManager.StartListening("SpawnWeapon", OnSpawningWeapon);
	}

	void OnDisable() {
		//Stop listening IAP
		Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPPurchasedUnlockSuccessfully -= OnPurchasedUnlockCharacter;
		Singleton<GameManager>.Instance.GetComponent<Purchaser>().OnIAPPurchasedCoinsSuccessfully -= OnPurchasedCoins;

		EventManager.StopListening("NewGame", NewGame);
		EventManager.StopListening("RequestFreeGift", OnRequestFreeGift);
		EventManager.StopListening("UnlockRandomCharacter", OnUnlockRandomCharacter);
		EventManager.StopListening("PlayerDead", OnPlayerDead);

		EventManager.StopListening("SpawnFruit", OnSpawningFruit);
		EventManager.StopListening("SpawnMissile", OnSpawningMissile);
		EventManager.StopListening("SpawnObstable", OnSpawningObstacle);
		EventManager.StopListening("SpawnWeapon", OnSpawningWeapon);
	}

	void OnSwipeOrKey(Character.Direction direction) {

		if(gameType == GameType.PACMAN) {
			// In Pacman mode, input is swallowed while any panel is open, except before the game
			// starts with the tutorial on top. That first swipe closes the tutorial, marks the
			// game started and also moves the player.
			if(Singleton<UIManager>.Instance.panelNamesStack.Count > 0) {
				var topPanel = Singleton<UIManager>.Instance.panelNamesStack[Singleton<UIManager>.Instance.panelNamesStack.Count - 1];
				if(!isStarted && topPanel == "TutorialPanel") {
					Singleton<UIManager>.Instance.CloseTutorial();
					isStarted = true;
					pacmanMapManager.OnSwipeOrKey(direction);

					//Analytics !
					Analytics.CustomEvent("Pacman Screen", null);
					Debug.Log("Playing Screen");
				}
			} else {
				pacmanMapManager.OnSwipeOrKey(direction);
			}
		} else if(gameType == GameType.SOKOBAN) {
			sokobanMapManager.OnSwipeOrKey(direction);
		}
	}

	public GameObject GetPlayerPrefab() {
		// A saved index outside the array behaves like 0 and selects a random unlocked character.
		// The default applies when no choice is saved.
		int playerIndex = PlayerPrefs.GetInt(Constants.PrefKeyCharacterIndex, 28);

		List<GameObject> unlockedPlayers = new List<GameObject>();
		// The loop starts at 1 because slot 0 means random choice. Each unlock flag is a
		// PlayerPrefs int keyed by playerId, where 1 means unlocked, falling back to the prefab's
		// defaultUnlocked.
		for(int i = 1; i < playerPrefabs.Length; i++) {
			bool isPlayerUnlocked = PlayerPrefs.GetInt(playerPrefabs[i].GetComponent<Player>().playerId,
				playerPrefabs[i].GetComponent<Player>().defaultUnlocked ? 1 : 0) == 1;

			if(isPlayerUnlocked) {
				unlockedPlayers.Add(playerPrefabs[i]);
			}
		}

		if(playerIndex < 0 || playerIndex >= playerPrefabs.Length) {
			playerIndex = 0;
		}

		if(playerIndex == 0) {
			//Get random player
			int randomIndex = UnityEngine.Random.Range(0, unlockedPlayers.Count);
			return unlockedPlayers[randomIndex];
		} else {
			return playerPrefabs[playerIndex];
		}
	}

	void InitGame() {
		Application.targetFrameRate = 60;
		numCoins = PlayerPrefs.GetInt(Constants.PrefKeyNumCoins, 0);
		Singleton<UIManager>.Instance.UpdateCoinScore();
		bestScore = PlayerPrefs.GetInt(Constants.PrefKeyBestScore, 0);

		roadWithoutDotCellsList = new List<Vector2>();
		roadCellsList = new List<Vector2>();

		//Graphic
		if(PlayerPrefs.GetInt(Constants.PrefKeyShadow, 1) == 1) {
			// The shadow preference, on by default, selects between two project quality levels.
			QualitySettings.SetQualityLevel(6);
		} else {
			QualitySettings.SetQualityLevel(7);
		}

		//Init analytic varibles
		allTimeReplayCount = PlayerPrefs.GetInt(Constants.PrefKeyAllTimePlayCount, 0);
	}

	/// <summary>
	/// Restarts Pacman mode from any map type: ResetGame removes Sokoban and free-gift maps and
	/// builds a fresh maze.
	/// </summary>
	public void NewGame() {
		gameType = GameType.PACMAN;

		//Play intro sound
		if(sessionReplayCount >= 0) {
			Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.introSound);
		}
		ResetGame();
		ResetScore();

		//Analytic counters
		sessionReplayCount++;
		// After the NewGame call in Start the session count is 1, and OnPlayerDead checks for that
		// value.
		allTimeReplayCount++;
		PlayerPrefs.SetInt(Constants.PrefKeyAllTimePlayCount, allTimeReplayCount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Start new game and share screenshot
	/// </summary>
	public void NewGameAndShare() {
		// Does the same resets as NewGame but without the intro sound.
		gameType = GameType.PACMAN;

		ResetGame();
		ResetScore();

		//Analytic counters
		sessionReplayCount++;
		allTimeReplayCount++;
		PlayerPrefs.SetInt(Constants.PrefKeyAllTimePlayCount, allTimeReplayCount);
		PlayerPrefs.Save();

		// A DOTween sequence runs the screenshot and share 2 seconds after the reset, reading the
		// player from the newly built map. The old Screenshots folder is deleted first.
		Sequence s = DOTween.Sequence();
		s.AppendInterval(2.0f);
		s.AppendCallback(() =>
		{
			//Always delete Screenshots to reduce capacity
			if(Directory.Exists(Application.persistentDataPath + "/Screenshots")) {
				Directory.Delete(Application.persistentDataPath + "/Screenshots", true);
			}

			var playerOnNextRound = GetComponent<PacmanMapManager>().player;
			GetComponent<TakeScreenshot>().TakeCharacterScreenshot(playerOnNextRound.playerName);
			// This path is read right after TakeCharacterScreenshot, so it reflects whatever that
			// call has stored by the time it returns.
			var screenshotPath = Singleton<GameManager>.Instance.GetComponent<TakeScreenshot>().savedScreenshotPath;

			var shareText = string.Format("{0} in #loopymazes!", playerOnNextRound.playerName);
			var url = "http://www.alvino.com";
			GetComponent<NativeShare>().Share(shareText, screenshotPath, url, string.Empty);
		});
	}

	/// <summary>
	/// Clears only isGameOver and restores the play UI. Score and maze are kept, so play continues
	/// on the same map.
	/// </summary>
	public void ReviveGame() {
		isGameOver = false;
		pacmanMapManager.player.Revive();
		Singleton<UIManager>.Instance.HideAll();
		Singleton<UIManager>.Instance.ShowStats();
		Singleton<UIManager>.Instance.pauseButton.gameObject.SetActive(true);
	}

	public void ResetGame() {
		//If in sokoban map mode -> delete it
		sokobanMapManager.DeleteMap();

		//If in free gift map mode -> delete it
		freeGiftMapManager.DeleteMap();

		// NewMap must run before numDots, rows, cols and mapString are read, since they describe
		// the new maze.
		pacmanMapManager.NewMap();
		mapDotsTotal = pacmanMapManager.numDots;
		mapDotsCollected = 0;

		roadWithoutDotCellsList.Clear();
		roadCellsList.Clear();
		for(int i = 0; i < pacmanMapManager.rows; i++) {
			for(int j = 0; j < pacmanMapManager.cols; j++) {
				// mapString is row-major: cell (i, j) is character i * cols + j. For example, with
				// 20 columns, row 2, column 3 is index 43. ' ' is collected as dotless road and
				// '.' as road.
				if(pacmanMapManager.mapString[i * pacmanMapManager.cols + j] == ' ') {
					roadWithoutDotCellsList.Add(new Vector2(i, j));
				}

				if(pacmanMapManager.mapString[i * pacmanMapManager.cols + j] == ' ' || pacmanMapManager.mapString[i * pacmanMapManager.cols + j] == '.') {
					roadCellsList.Add(new Vector2(i, j));
				}
			}
		}

		// With isStarted false, input waits on the tutorial panel shown below.
		isGameOver = false;
		isPaused = false;
		isStarted = false;
		Singleton<UIManager>.Instance.HideAll();
		Singleton<UIManager>.Instance.ShowTutorial();
	}

	/// <summary>
	/// NewGame clears score and maze count together, whereas a finished maze calls only ResetGame,
	/// so the score carries over.
	/// </summary>
	public void ResetScore() {
		score = 0;
		numMazesFinished = 0;
		Singleton<UIManager>.Instance.UpdateScore();
		Singleton<UIManager>.Instance.UpdateBestScore();
	}

	/// <summary>
	/// Shows the first game-over screen after 1 second. Unlike GameOver2, it saves no best score
	/// and reports nothing, so ReviveGame can continue the same run.
	/// </summary>
	public void GameOver1() {
		Sequence s = DOTween.Sequence();
		s.PrependInterval(1.0f);
		s.AppendCallback(() =>
		{
			Singleton<UIManager>.Instance.HideAll();
			Singleton<UIManager>.Instance.ShowGameOver1();
			isGameOver = true;
		});
	}

	public void GameOver2() {
		Sequence s = DOTween.Sequence();
		s.AppendInterval(1.0f);
		s.AppendCallback(() =>
		{
			Singleton<UIManager>.Instance.HideAll();
			Singleton<UIManager>.Instance.ShowGameOver2();

			//Cache best score
			int bestScore = PlayerPrefs.GetInt(Constants.PrefKeyBestScore, 0);
			// A score equal to the saved best leaves isHighScore false and writes nothing.
			isHighScore = score > bestScore;
			if(isHighScore) {
				this.bestScore = score;
				PlayerPrefs.SetInt(Constants.PrefKeyBestScore, score);
				PlayerPrefs.Save();
			}

			//Report score
			Singleton<GCManager>.Instance.ReportScore(score);
			isGameOver = true;
		});
	}

	public void PauseGame() {
		// Only sets the flag, stops music and shows the pause UI; nothing here changes time scale.
		isPaused = true;

		Singleton<SoundManager>.Instance.StopBackgroundMusic();
		Singleton<UIManager>.Instance.ShowPause();
	}

	public void ResumeGame() {
		// A finished run cannot be resumed from pause.
		if(isGameOver) {
			return;
		}

		// The label shows 3. Three one-second steps each parse and decrement it, 3 to 2 to 1 to 0,
		// and then the final callback hides it and clears isPaused.
		int countDown = 3;
		Singleton<UIManager>.Instance.resumeCountText.gameObject.SetActive(true);
		Singleton<UIManager>.Instance.resumeCountText.text = string.Empty + countDown;

		Sequence s = DOTween.Sequence();
		for(int i = countDown; i > 0; i--) {
			s.AppendInterval(1.0f);
			s.AppendCallback(() => {
				// The label text itself is the counter; the lambdas don't use i, so the label must
				// hold an integer when each step runs.
				int nextCountDown = int.Parse(Singleton<UIManager>.Instance.resumeCountText.text) - 1;
				Singleton<UIManager>.Instance.resumeCountText.text = string.Empty + nextCountDown;
				Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.countSound);
			});
		}
		s.AppendCallback(() =>
		{
			Singleton<UIManager>.Instance.resumeCountText.gameObject.SetActive(false);
			isPaused = false;

			Singleton<SoundManager>.Instance.ResumeBackgroundMusic();
			if(gameType == GameType.PACMAN) {
				// Feeds the player's current heading back through the input path as if it were a
				// new swipe.
				OnSwipeOrKey(pacmanMapManager.player.currentHeading);
			}
		});
	}
	#region RATE

	public void RateGame() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvino.loopymazes");
	}
	#endregion

	#region FREE_GIFT

	/// <summary>
	/// Unlike NewSokobanMap, this leaves gameType as it was and shows no panel after HideAll.
	/// </summary>
	public void NewFreeGiftMap(int giftValue) {
		//If in pacman mode -> delete it
		pacmanMapManager.DeleteMap();

		//If in sokoban mode -> delete it
		sokobanMapManager.DeleteMap();

		//Generate free gift map
		freeGiftMapManager.NewMap(giftValue);

		//Cmera follow free gift map dropping spot
		Camera.main.GetComponent<SmoothFollow>().UnFollow();
		// The camera stops following the player and moves to the gift drop spot over 0.5 seconds.
		Camera.main.transform.DOMove(freeGiftMapManager.giftDroppingSpot.position, 0.5f);

		isGameOver = false;
		isPaused = false;
		isStarted = false;
		Singleton<UIManager>.Instance.HideAll();
	}
	#endregion

	#region SOKOBAN_CHALLENGE

	public void NewSokobanMap(string levelString, int levelIndex, int rewardValue) {
		// An empty level string leaves the current map in place.
		if(levelString == string.Empty) return;

		pacmanMapManager.DeleteMap();
		freeGiftMapManager.DeleteMap();

		// Set before NewMap, so swipes route to the Sokoban manager from now on.
		gameType = GameType.SOKOBAN;
		sokobanMapManager.NewMap(levelString, levelIndex, rewardValue);

		isGameOver = false;
		isPaused = false;
		isStarted = false;

		Singleton<UIManager>.Instance.HideAll();
		Singleton<UIManager>.Instance.ShowSokobanChallenge();

		//Play showup sound
		Singleton<SoundManager>.Instance.PlayRandomizeSfx(Singleton<SoundManager>.Instance.showUpSounds);
	}
	#endregion

	#region SHARING

	public void Share(string shareText, string imagePath, string url, string subject = "") {
		GetComponent<NativeShare>().Share(shareText, imagePath, url, subject);
	}
	#endregion

	#region EVENT_HANDLES
	public void OnConsumedDot(Vector3 atPosition, int scoreValue) {
		score += scoreValue;
		mapDotsCollected++;
		Singleton<UIManager>.Instance.UpdateScore();

		//Spawn new coin logic
		currentDotsCountToSpawnCoins++;
		// World x and z divided by cellSize give cell coordinates. For example, with cellSize 2, a
		// dot at x 6, z 10 becomes (3, 5).
		var dotCellPosition = new Vector2(atPosition.x / pacmanMapManager.cellSize, atPosition.z / pacmanMapManager.cellSize);
		roadWithoutDotCellsList.Add(dotCellPosition);

		if(currentDotsCountToSpawnCoins >= minDotsToSpawnCoins && currentCoin == null) {
			int randomIndex = UnityEngine.Random.Range(0, roadWithoutDotCellsList.Count);
			Vector2 spawnPosition = roadWithoutDotCellsList[randomIndex];
			currentCoin = pacmanMapManager.SpawnCoin((int)spawnPosition.x, (int)spawnPosition.y);
			// Removing the cell keeps later fruit, weapon and coin spawns off the coin.
			roadWithoutDotCellsList.RemoveAt(randomIndex);
		}

		// Eating the last dot finishes the maze and builds a new map, which resets the dot counters
		// and both cell lists.
		if(mapDotsCollected >= mapDotsTotal) {
			// Eating the last dot starts a fresh maze but keeps the score and increments the maze
			// count.
			numMazesFinished++;
			ResetGame();
		}
	}

	public void OnConsumedCoin(Vector3 atPosition) {
		numCoins++;
		Singleton<UIManager>.Instance.UpdateCoinScore();
		currentDotsCountToSpawnCoins = 0;
		// The coin's cell returns to the spawn pool.
		var dotCellPosition = new Vector2(atPosition.x / pacmanMapManager.cellSize, atPosition.z / pacmanMapManager.cellSize);
		roadWithoutDotCellsList.Add(dotCellPosition);
	}

	void OnPurchasedUnlockCharacter(string purchasedPlayerId) {
		Singleton<UIManager>.Instance.ClosePickCharacter();
		// Looks up the prefab index whose playerId equals the purchased id. An unknown id only
		// closes the picker.
		for(int i = 0; i < playerPrefabs.Length; i++) {
			var playerId = playerPrefabs[i].GetComponent<Player>().playerId;
			if(purchasedPlayerId.Equals(playerId)) {
				Singleton<UIManager>.Instance.ShowUnlockCharacter(i);
				return;
			}
		}
	}

	void OnPurchasedCoins() {
		Singleton<UIManager>.Instance.ShowThankYouPurchasing();
	}

	void OnRequestFreeGift(int giftValue) {
		NewFreeGiftMap(giftValue);
	}

	void OnUnlockRandomCharacter() {
		// Index 0 is excluded, so a real character slot is always chosen.
		Singleton<UIManager>.Instance.ShowUnlockCharacter(UnityEngine.Random.Range(1, playerPrefabs.Length));
	}

	void OnPlayerDead() {
		// Goes straight to the final game over if the player was already revived, this is the
		// session's first game, or the score is under 30; otherwise it shows GameOver1.
		if(pacmanMapManager.player.isRevivedOnce || Singleton<GameManager>.Instance.sessionReplayCount == 1 || Singleton<GameManager>.Instance.score < 30) {
			Singleton<GameManager>.Instance.GameOver2();
		} else {
			Singleton<GameManager>.Instance.GameOver1();
		}
	}

	void OnSpawningFruit() {
		//Spawn fruit
		if(roadWithoutDotCellsList.Count > 0) {
			int randomIndex = UnityEngine.Random.Range(0, roadWithoutDotCellsList.Count);
			Vector2 spawnPosition = roadWithoutDotCellsList[randomIndex];
			GameObject fruit = pacmanMapManager.SpawnRandomFruit((int)spawnPosition.x, (int)spawnPosition.y);

			if(fruit != null) {
				//Show spawning hit particle
				GameObject hitParticle = Instantiate(Singleton<UIManager>.Instance.hitParticlePrefab);
				hitParticle.transform.parent = fruit.transform.parent;
				hitParticle.transform.position = fruit.transform.position;

				// The cell is removed only when a fruit was actually spawned; a null result leaves
				// it available.
				roadWithoutDotCellsList.RemoveAt(randomIndex);
			}
		}
	}

	public void OnConsumedFruit(Vector3 atPosition, int scoreValue) {
		score += scoreValue;
		Singleton<UIManager>.Instance.UpdateScore();

		//Spawn new fruit logic
		var fruitCellPosition = new Vector2(atPosition.x / pacmanMapManager.cellSize, atPosition.z / pacmanMapManager.cellSize);
		// The eaten fruit's cell returns to the spawn pool.
		roadWithoutDotCellsList.Add(fruitCellPosition);
	}

	void OnSpawningMissile() {
		if(roadCellsList.Count > 0) {
			int randomIndex = UnityEngine.Random.Range(0, roadCellsList.Count);
			// The list is left unchanged, so several missiles can target the same cell.
			Vector2 spawnPosition = roadCellsList[randomIndex];
			pacmanMapManager.SpawnMissile((int)spawnPosition.x, (int)spawnPosition.y);
		}
	}

	void OnSpawningObstacle() {
		//Spawn obstacle
		if(roadCellsList.Count > 0) {
			int randomIndex = UnityEngine.Random.Range(0, roadCellsList.Count);
			Vector2 spawnPosition = roadCellsList[randomIndex];
			// Obstacles don't remove their cell from roadCellsList.
			GameObject obstacle = pacmanMapManager.SpawnRandomObstacle((int)spawnPosition.x, (int)spawnPosition.y);

			if(obstacle != null) {
				//Show spawning hit particle
				GameObject hitParticle = Instantiate(Singleton<UIManager>.Instance.hitParticlePrefab);
				hitParticle.transform.parent = obstacle.transform.parent;
				hitParticle.transform.position = obstacle.transform.position;
			}
		}
	}

	void OnSpawningWeapon() {
		//Spawn weapon
		if(roadWithoutDotCellsList.Count > 0) {
			int randomIndex = UnityEngine.Random.Range(0, roadWithoutDotCellsList.Count);
			Vector2 spawnPosition = roadWithoutDotCellsList[randomIndex];
			GameObject weapon = pacmanMapManager.SpawnRandomWeapon((int)spawnPosition.x, (int)spawnPosition.y);

			if(weapon != null) {
				//Show spawning hit particle
				GameObject hitParticle = Instantiate(Singleton<UIManager>.Instance.hitParticlePrefab);
				hitParticle.transform.parent = weapon.transform.parent;
				hitParticle.transform.position = weapon.transform.position;

				// As with fruit, the cell is removed only when a weapon was spawned.
				roadWithoutDotCellsList.RemoveAt(randomIndex);
			}
		}
	}
	#endregion

	#region UNITY_ADS
	public void ShowInterstitialAd() {
		// Shows nothing when the premium flag is saved as nonzero or the "video" placement isn't
		// ready.
		if(Advertisement.IsReady("video") && (PlayerPrefs.GetInt(Constants.PrefKeyIsPremium, 0) == 0)) {
			Advertisement.Show("video");
		}
	}

	public void ShowRewardedAd() {
		if(Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleRewardedAdShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	public bool IsRewardedAdAvailable() {
		return Advertisement.IsReady("rewardedVideo");
	}

	private void HandleRewardedAdShowResult(ShowResult result) {
		// Only a finished video grants coins; skipped and failed results just log.
		switch(result) {
			case ShowResult.Finished:
				Debug.Log("Video completed. Offer a reward to the player.");
				Singleton<UIManager>.Instance.BurstCoins(numCoinsRewardedForWatchAd);
				break;
			case ShowResult.Skipped:
				Debug.LogWarning("Video was skipped.");
				break;
			case ShowResult.Failed:
				Debug.LogError("Video failed to show.");
				break;
		}
	}
	#endregion

	#region PAUSE_GAME

	/// <summary>
	/// Runs both when the app is paused and when it resumes; either way it pauses the game only
	/// when no panel is on the stack.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		if(Singleton<UIManager>.Instance.panelNamesStack.Count == 0) {
			PauseGame();
		}
	}
	#endregion

	#region TESTING

	void Update() {
		//For Testing
		if(Input.GetKeyDown(KeyCode.N)) {
			NewGame();
		} else if(Input.GetKeyDown(KeyCode.U)) {
			OnPurchasedUnlockCharacter("unlock_sunflower");
		} else if(Input.GetKeyDown(KeyCode.G)) {
			NewFreeGiftMap(UnityEngine.Random.Range(20, 200));
		} else if(Input.GetKeyDown(KeyCode.R)) {
			ReviveGame();
		} else if(Input.GetKeyDown(KeyCode.D)) {
			// Gives 2 to 41, because the int upper bound is exclusive.
			int randomDayInARow = UnityEngine.Random.Range(2, 42);
			PlayerPrefs.SetInt(Constants.PrefKeyLastDailyRewardDaysInARow, randomDayInARow);
			Singleton<UIManager>.Instance.ShowDailyReward();

			Debug.Log("Days In A Row: " + randomDayInARow);
		} else if(Input.GetKeyDown(KeyCode.L)) {
			Singleton<UIManager>.Instance.ShowUnlockCharacter(UnityEngine.Random.Range(1, playerPrefabs.Length));
		} else if(Input.GetKeyDown(KeyCode.K)) {
			//Random puzzles
			var puzzleCollection = PuzzleLoader.GetFinishedLevelsCollection();
			int levelIndex = UnityEngine.Random.Range(0, puzzleCollection.levels.Length);
			var nextPuzzle = puzzleCollection.levels[levelIndex];
			// Joins the level lines with newlines into one string, with reward 0.
			NewSokobanMap(string.Join("\n", nextPuzzle.lines), levelIndex, 0);
		} else if(Input.GetKeyDown(KeyCode.P)) {
			Singleton<UIManager>.Instance.ShowWinPrize();
		} else if(Input.GetKeyDown(KeyCode.S)) {
			PuzzleLoader.LoadNextSokobanLevel();
		}
	}
	#endregion
}
