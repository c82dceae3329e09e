/*
 * Builds the multi-line text of `show` by reading the live scene. Show gathers the panel stack
 * and, when a GameManager exists, adds a world line from World, a sounds line from Sounds, and
 * lines for controls and texts. It then draws whichever map manager has a map holder. The map
 * drawers fill a char grid, use Put to drop each object into the cell beneath it with a rank per
 * cell so that more important marks win, and Grid prints the result. Sounds keeps static marks
 * between calls so that each `show` reports only what played since the previous one.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What `show` prints: the open panels, a line on the world (theme, weather, music, sky, player,
/// round), the sounds played since the last show, the buttons and toggles on screen (which `tap`
/// presses), the texts on screen, and the map on screen as a grid with a character a cell. UP moves x + 1
/// and RIGHT y + 1, so the top line is the highest x and y runs left to right: each arrow key moves
/// the player the way it points on the printout.
/// </summary>
public static class View
{
	public const string PacmanLegend = "legend: # wall, . dot, o power-up, $ coin, F fruit, G gun, B bomb, X obstacle, + missile target, T tunnel, E enemy (e while edible), P player";
	public const string SokobanLegend = "legend: # wall, . switch, $ box, * box on a switch, @ player (+ on a switch)";

	public static string Show()
	{
		StringBuilder view = new StringBuilder();
		UIManager ui = Object.FindObjectOfType<UIManager>();
		// With no UIManager, the panels line is left empty rather than failing.
		view.Append("panels: ").AppendLine(ui == null ? string.Empty : string.Join(" > ", ui.panelNamesStack));
		GameManager game = Object.FindObjectOfType<GameManager>();
		// Without a GameManager nothing else can be read. The output is then the panels line plus
		// either the splash note, when a LoadingScene exists, or 'no scene'.
		if (game == null) {
			view.AppendLine(Object.FindObjectOfType<LoadingScene>() != null ? "splash: the logo drops in, then the game loads" : "no scene");
			return view.ToString().TrimEnd();
		}
		view.AppendLine(World(game));
		view.AppendLine(Sounds(Singleton<SoundManager>.Instance.efxSource));
		StringBuilder controls = new StringBuilder("buttons:");
		// Inactive or destroyed objects are skipped. Toggles are checked first and are listed
		// wherever they are, with =on or =off. Buttons are listed only under the UI canvas, marked
		// (off) when not interactable.
		foreach (GameObject obj in Engine.SceneObjects()) {
			if (obj == null || !obj.activeInHierarchy) {
				continue;
			}
			Button button = obj.GetComponent<Button>();
			Toggle toggle = obj.GetComponent<Toggle>();
			if (toggle != null) {
				controls.Append(' ').Append(obj.name).Append(toggle.isOn ? "=on" : "=off");
			} else if (button != null && obj.transform.IsChildOf(ui.uiCanvas.transform)) {
				controls.Append(' ').Append(obj.name).Append(button.interactable ? string.Empty : "(off)");
			}
		}
		view.AppendLine(controls.ToString());
		// This second pass adds a 'name: text' line for an enabled, non-empty UI Text and another
		// for a non-empty TextMesh, so an object with both gives two lines.
		foreach (GameObject obj in Engine.SceneObjects()) {
			if (obj == null || !obj.activeInHierarchy) {
				continue;
			}
			Text text = obj.GetComponent<Text>();
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) {
				view.Append(obj.name).Append(": ").AppendLine(text.text);
			}
			TextMesh mesh = obj.GetComponent<TextMesh>();
			if (mesh != null && !string.IsNullOrEmpty(mesh.text)) {
				view.Append(obj.name).Append(": ").AppendLine(mesh.text);
			}
		}
		// Only one map is drawn, tried in the order Pacman, Sokoban, free gift. A manager counts
		// only while its mapHolder is set.
		if (game.pacmanMapManager.mapHolder != null) {
			Pacman(view, game.pacmanMapManager);
		} else if (game.sokobanMapManager.mapHolder != null) {
			Sokoban(view, game.sokobanMapManager);
		} else if (game.freeGiftMapManager.mapHolder != null) {
			FreeGift(view, game.freeGiftMapManager);
		}
		return view.ToString().TrimEnd();
	}

	static string World(GameManager game)
	{
		// World picks its map by game type first, so a Sokoban game uses the Sokoban manager even
		// if another holder is set. Show, by contrast, picks the map to draw by holder order.
		MapManager map = game.gameType == GameManager.GameType.SOKOBAN ? (MapManager)game.sokobanMapManager
			: game.freeGiftMapManager.mapHolder != null ? (MapManager)game.freeGiftMapManager : game.pacmanMapManager;
		// Weather is read from whether an object named RainParticle or SnowParticle is found, with
		// rain taking precedence. GameObject.Find finds only active objects.
		string weather = GameObject.Find("RainParticle") != null ? "rain" : GameObject.Find("SnowParticle") != null ? "snow" : "none";
		AudioSource music = Singleton<SoundManager>.Instance.musicSource;
		string tune = music.clip == null ? "none" : music.clip.name + (music.isPlaying ? " playing" : " stopped");
		Transform sky = Singleton<UIManager>.Instance.bkgCamera.transform;
		Color color = sky.GetComponent<Camera>().backgroundColor;
		string skyName = "custom";
		// Each public field of SkyColors is compared with the background colour, and the last
		// match names the sky with 'SkyColor' cut out: a matching field DuskSkyColor gives 'Dusk'.
		// With no match the sky stays 'custom'.
		foreach (FieldInfo field in typeof(SkyColors).GetFields()) {
			if ((Color)field.GetValue(null) == color) {
				skyName = field.Name.Replace("SkyColor", string.Empty);
			}
		}
		// The first true flag wins, so a game that is over reads 'over' even if it is also paused.
		// 'waiting' means the round has not started.
		string round = game.isGameOver ? "over" : game.isPaused ? "paused" : game.isStarted ? "playing" : "waiting";
		string player = map.player != null ? map.player.playerName : "none";
		// ' with stars' is added whenever the background camera has any child at all.
		return string.Format("world: {0}, weather {1}, music {2}, sky {3}{4}, player {5}, round {6}",
			map.currentTheme, weather, tune, skyName, sky.childCount > 0 ? " with stars" : string.Empty, player, round);
	}

	/// <summary>
	/// These hold the effects source being tracked and how far into each played list the last call
	/// reported. They persist between calls.
	/// </summary>
	static AudioSource soundsSource;
	static int soundsSeen, soundsAtPointSeen;

	/// <summary>
	/// The sound effects played since the last `show`, in order, each once with its count; a
	/// sound played at a place in the world has the volume its distance gave it.
	/// </summary>
	static string Sounds(AudioSource effects)
	{
		List<AudioSource.PlayedAtPoint> atPoint = AudioSource.clipsPlayedAtPoint;
		// A different effects source, or a point list shorter than the mark (a cleared list),
		// restarts the count. Every clip on the new source is then reported, but point sounds
		// already in the list are skipped, because their mark starts at the list's current length.
		if (!ReferenceEquals(effects, soundsSource) || soundsAtPointSeen > atPoint.Count) {
			soundsSource = effects;
			soundsSeen = 0;
			soundsAtPointSeen = atPoint.Count;
		}
		List<string> names = new List<string>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		// Effect clips are counted before point sounds, so the line lists all effect names before
		// any point sound rather than in play order across the two lists.
		for (int i = soundsSeen; i < effects.playedClips.Count; i++) {
			Count(names, counts, effects.playedClips[i] != null ? effects.playedClips[i].name : "?");
		}
		for (int i = soundsAtPointSeen; i < atPoint.Count; i++) {
			Count(names, counts, string.Format(CultureInfo.InvariantCulture, "{0}@{1:0.00}", atPoint[i].clip != null ? atPoint[i].clip.name : "?", atPoint[i].volume));
		}
		// Both marks move to the ends of their lists, so the next call starts after what this call
		// reported.
		soundsSeen = effects.playedClips.Count;
		soundsAtPointSeen = atPoint.Count;
		StringBuilder line = new StringBuilder("sounds:");
		foreach (string name in names) {
			// A name seen more than once gets its count: pop, coin, pop gives 'sounds: pop x2
			// coin'.
			line.Append(' ').Append(name).Append(counts[name] > 1 ? " x" + counts[name] : string.Empty);
		}
		return line.ToString();
	}

	/// <summary>
	/// A name is added to the ordered list only the first time it is seen, so names keep their
	/// first-seen order while their counts grow.
	/// </summary>
	static void Count(List<string> names, Dictionary<string, int> counts, string name)
	{
		if (!counts.ContainsKey(name)) {
			names.Add(name);
			counts[name] = 0;
		}
		counts[name]++;
	}

	static void Pacman(StringBuilder view, PacmanMapManager map)
	{
		// x runs over rows and y over columns. rank starts at zero everywhere, so any positive
		// order can mark a bare cell.
		char[,] grid = new char[map.rows, map.cols];
		int[,] rank = new int[map.rows, map.cols];
		for (int x = 0; x < map.rows; x++) {
			for (int y = 0; y < map.cols; y++) {
				grid[x, y] = map.IsPath(x, y) ? ' ' : '#';
			}
		}
		// The flag comes from the player, so all enemies switch between E and e together.
		bool edible = map.player != null && map.player.isPoweredUp;
		for (int i = 0; i < map.mapHolder.childCount; i++) {
			GameObject obj = map.mapHolder.GetChild(i).gameObject;
			if (!obj.activeInHierarchy) {
				continue;
			}
			char mark; int order;
			// The first matching component decides both the mark and its rank, from 11 down to 1.
			// Objects with none of these components, and dead enemies, draw nothing.
			if (obj.GetComponent<Player>() != null) { mark = 'P'; order = 11; }
			else if (obj.GetComponent<Enemy>() != null) {
				if (obj.GetComponent<Enemy>().IsDead()) continue;
				mark = edible ? 'e' : 'E'; order = 10;
			}
			else if (obj.GetComponent<Obstacle>() != null) { mark = 'X'; order = 9; }
			else if (obj.GetComponent<MissileTarget>() != null) { mark = '+'; order = 8; }
			else if (obj.GetComponent<Bomb>() != null) { mark = 'B'; order = 7; }
			else if (obj.GetComponent<Gun>() != null) { mark = 'G'; order = 6; }
			else if (obj.GetComponent<EdibleFruit>() != null) { mark = 'F'; order = 5; }
			else if (obj.GetComponent<Coin>() != null) { mark = '$'; order = 4; }
			else if (obj.GetComponent<PowerUp>() != null) { mark = 'o'; order = 3; }
			else if (obj.GetComponent<Dot>() != null) { mark = '.'; order = 2; }
			else if (obj.GetComponent<Teleport>() != null) { mark = 'T'; order = 1; }
			else continue;
			// Put keeps the higher rank in each cell, so the player (11) standing on a dot (2)
			// always shows as P, whatever the child order.
			Put(grid, rank, map, obj.transform, mark, order);
		}
		Grid(view, grid);
		view.AppendLine(PacmanLegend);
	}

	static void Sokoban(StringBuilder view, SokobanMapManager map)
	{
		// The puzzle is read by reflection from the non-public instance field named puzzle. If
		// that field is renamed, GetField returns null and this line throws.
		PlayingPuzzle puzzle = (PlayingPuzzle)typeof(SokobanMapManager).GetField("puzzle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(map);
		// Cells come straight from puzzle coordinates, with x over the width and y over the
		// height, so no Put or rank is needed here.
		char[,] grid = new char[puzzle.getWidth(), puzzle.getHeight()];
		for (int x = 0; x < puzzle.getWidth(); x++) {
			for (int y = 0; y < puzzle.getHeight(); y++) {
				Tile tile = puzzle.getTile(x, y);
				grid[x, y] = tile == Tile.WALL ? '#' : tile == Tile.GOAL ? '.' : ' ';
			}
		}
		foreach (Vec2I box in puzzle.getBoxPositions()) {
			// Boxes are drawn after the tiles, so they overwrite floor and goal marks: a box on a
			// goal becomes *, and a box elsewhere becomes $.
			grid[box.x, box.y] = grid[box.x, box.y] == '.' ? '*' : '$';
		}
		Vec2I at = puzzle.getPlayerPosition();
		// The player is drawn last, over any box in the same cell, and only while its object is
		// active.
		if (map.player != null && map.player.gameObject.activeInHierarchy) {
			grid[at.x, at.y] = grid[at.x, at.y] == '.' ? '+' : '@';
		}
		Grid(view, grid);
		view.AppendLine(SokobanLegend);
	}

	static void FreeGift(StringBuilder view, FreeGiftMapManager map)
	{
		int border = map.borderRows;
		// The grid adds border cells on every side. Rows 5, cols 4 and border 2 give a 9 by 8 grid
		// whose index 0 is map cell -2; cells inside the map are blank and the ring around them is
		// #.
		char[,] grid = new char[map.rows + 2 * border, map.cols + 2 * border];
		int[,] rank = new int[grid.GetLength(0), grid.GetLength(1)];
		for (int x = 0; x < grid.GetLength(0); x++) {
			for (int y = 0; y < grid.GetLength(1); y++) {
				bool inside = x >= border && x < map.rows + border && y >= border && y < map.cols + border;
				grid[x, y] = inside ? ' ' : '#';
			}
		}
		string helicopter = "no helicopter";
		foreach (GameObject obj in Engine.SceneObjects()) {
			if (obj != null && obj.activeInHierarchy) {
				if (obj.GetComponent<Helicopter>() != null) {
					// The offset of border puts map cell 0 at grid index border. The gift box
					// (rank 2) outranks the helicopter (rank 1) when they share a cell.
					Put(grid, rank, map, obj.transform, 'H', 1, border);
					Vector3 from = obj.transform.position - map.mapHolder.position;
					// This cell uses no offset, so it is in map cells and can be negative or past
					// the map. With several helicopters, the last one found sets the text.
					helicopter = string.Format("helicopter over cell ({0}, {1})", Mathf.RoundToInt(from.x / map.cellSize), Mathf.RoundToInt(from.z / map.cellSize));
				} else if (obj.GetComponent<GiftBox>() != null) {
					Put(grid, rank, map, obj.transform, 'G', 2, border);
				}
			}
		}
		view.AppendLine("free gift map, " + helicopter + " (the grid starts at cell -" + border + ")");
		Grid(view, grid);
		view.AppendLine("legend: # ground, H helicopter, G gift box");
	}

	/// <summary>
	/// Marks the cell an object is over, if it is over the map and nothing more important is there.
	/// </summary>
	static void Put(char[,] grid, int[,] rank, MapManager map, Transform obj, char mark, int order, int offset = 0)
	{
		// The object's offset from the map holder, divided by cellSize and rounded, gives the
		// cell, with world x picking the row and world z the column. With cellSize 2 and an offset
		// of (5.2, 0, 3.9), x is round(2.6) = 3 and y is round(1.95) = 2.
		Vector3 local = obj.position - map.mapHolder.position;
		int x = Mathf.RoundToInt(local.x / map.cellSize) + offset;
		int y = Mathf.RoundToInt(local.z / map.cellSize) + offset;
		// Cells off the grid are dropped. An equal rank does not replace, so of two objects with
		// the same rank, the first one placed stays.
		if (x >= 0 && x < grid.GetLength(0) && y >= 0 && y < grid.GetLength(1) && order > rank[x, y]) {
			grid[x, y] = mark;
			rank[x, y] = order;
		}
	}

	static void Grid(StringBuilder view, char[,] grid)
	{
		// For a 2 by 3 grid, the line for x = 1 comes first, and each line holds grid[x, 0] to
		// grid[x, 2] from left to right.
		for (int x = grid.GetLength(0) - 1; x >= 0; x--) {
			char[] line = new char[grid.GetLength(1)];
			for (int y = 0; y < line.Length; y++) {
				line[y] = grid[x, y];
			}
			view.AppendLine(new string(line));
		}
	}
}
