using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PacmanMapManager : MapManager
{
	public GameObject[] enemiesPrefabs;
	public GameObject coinPrefab;
	public GameObject dotPrefab;
	public GameObject powerupPrefab;
	public GameObject teleportPrefab;
	public GameObject[] weaponPrefabs;
	public GameObject[] fruitPrefabs;

	// Will be hidden
	[HideInInspector]
	public int numDots = 0;		// Counting dots when generating a map
	[HideInInspector]
	public List<Enemy> enemies = new List<Enemy>();
	[HideInInspector]
	public string mapString = string.Empty;

	public GameObject[] obstaclePrefabs;
	public GameObject[] missilePrefabs;
	public GameObject missileTargetPrefab;

	public void NewMap()
	{
		GenerateNewTheme();
		GenerateNewPacmanPuzzle();
		SetupScene();
		// The order matters: the puzzle string must exist before SetupScene reads it, and the
		// scene's mapHolder must exist before the player and enemies are parented to it.
		SpawnPlayer(Singleton<GameManager>.Instance.GetPlayerPrefab());
		SpawnEnemies();
	}
	
	// Generate a new random Pacman map, and store it in a string
	private void GenerateNewPacmanPuzzle()
	{
		// Dots are counted again from zero while the scene is built, and the size is fixed at 31 x
		// 28, so index row * cols + col matches the generated string.
		this.numDots = 0;
		this.rows = 31;
		this.cols = 28;
		borderRows = 0;
		borderCols = 0;
		
		PacmanMapGenerator generator = new PacmanMapGenerator();
		generator.GenRandom();
		mapString = generator.GetTiles();
	}

	private void SpawnEnemies()
	{
		DestroyEnemies();
		foreach (GameObject enemyPrefab in enemiesPrefabs)
		{
			Enemy newEnemy = Instantiate(enemyPrefab).GetComponent<Enemy>();
			enemies.Add(newEnemy);
			newEnemy.transform.SetParent(mapHolder);
			newEnemy.ShowUpAtCell(newEnemy.startCell, cellSize);
		}
	}

	public void DestroyEnemies()
	{
		// Only the list is cleared; the enemy objects live under mapHolder and go when the map is
		// deleted.
		enemies.Clear();
	}

	// Spawn object in scene at proper positions
	private void SetupScene()
	{
		if (mapString == string.Empty)
		{
			return;
		}

		DeleteMap();

		// Create new map holder
		mapHolder = new GameObject("PacManMap").transform;

		SpawnLogo(mapHolder);
		SpawnBirdFlyingBackAndForth(mapHolder);
		SpawnPathBackground(mapHolder);

		// Forest themes place decorations on about 30% of wall cells, QUANTUM on about 5%.
		float objRate = 0;
		if (currentTheme == MapTheme.FOREST_SUMMER || currentTheme == MapTheme.FOREST_AUTUMN || currentTheme == MapTheme.FOREST_WINTER)
		{
			objRate = 0.3f;
		}
		else if (currentTheme == MapTheme.QUANTUM)
		{
			objRate = 0.05f;
		}

		// Generate object in scene
		for (int row = -borderRows; row < rows + borderRows; ++row)
		{
			for (int col = -borderCols; col < cols + borderCols; ++col)
			{
				if (row < 0 || row >= rows || col < 0 || col >= cols)
				{
					SpawnObject(grounds[0], mapHolder, row, col);
					SpawnObject(groundObjects[Random.Range(0, groundObjects.Length)], mapHolder, row, col);
				}
				else if (IsGround(row, col))
				{
					if (grounds != null && grounds.Length > 0)
					{
						SpawnObject(grounds[0], mapHolder, row, col);
					}

					// Make the region around the generated position is cleared of enemies
					if (row >= 12 && col >= 10 && row <= 16 && col <= 17)
					{
						if (row >= 14 && col >= 12 && row <= 16 && col <= 15)
						{
							// KEEP IT OPEN FOR TELEPORTING
						}
						else if (currentTheme == MapTheme.FOREST_SUMMER || currentTheme == MapTheme.FOREST_AUTUMN || currentTheme == MapTheme.FOREST_WINTER)
						{
							if (groundObjects != null && groundObjects.Length > 0)
							{
								SpawnObject(groundObjects[Random.Range(0, groundObjects.Length)], mapHolder, row, col);
							}
						}

					}
					else if ((1 - Random.value) < objRate)
					{
						if (groundObjects != null && groundObjects.Length > 0)
						{
							SpawnObject(groundObjects[Random.Range(0, groundObjects.Length)], mapHolder, row, col);
						}
					}
				}
				else if (IsPath(row, col))
				{
					if (road != null)
					{
						SpawnObject(road, mapHolder, row, col);
					}

					// Spawn the border as teleports, have to be checked first, because conversion
					if (row == 0 || row == rows - 1 || col == 0 || col == cols - 1)
					{
						SpawnTeleport(row, col);
					}
					else if (mapString[row * this.cols + col] == '.')
					{
						SpawnObject(dotPrefab, mapHolder, row, col);
						// numDots counts only the dots spawned here, not the power-ups.
						this.numDots += 1;
					}
					else if (mapString[row * this.cols + col] == 'o')
					{
						GameObject newObj = SpawnObject(powerupPrefab, mapHolder, row, col);
						newObj.transform.rotation = Quaternion.Euler(0, 120, 0);
					}
				}
			}
		}

	}

	// Spawn a coin
	public GameObject SpawnCoin(int x, int y)
	{	
		return SpawnObject(coinPrefab, mapHolder, x, y);
	}

	// Spawn a random fruit
	public GameObject SpawnRandomFruit(int x, int y)
	{	
		// No fruit spawning
		if (fruitPrefabs.Length == 0)
		{
			return null;
		}
		GameObject obj = SpawnObject(fruitPrefabs[Random.Range(0, fruitPrefabs.Length)], mapHolder, x, y);
		// Fruit is raised to y = 1 above the path, while weapons stay at y = 0.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 1, obj.transform.localPosition.z);
		Singleton<SoundManager>.Instance.PlayClipAtPosition(Singleton<SoundManager>.Instance.popSound, obj.transform.position, 20, 100);
        return obj;
	}


    // Spawn a weapon
    public GameObject SpawnRandomWeapon(int x, int y)
    {
        // No weapon spawning
        if (weaponPrefabs.Length == 0)
        {
            return null;
        }
		GameObject obj = SpawnObject(weaponPrefabs[Random.Range(0, weaponPrefabs.Length)], mapHolder, x, y);
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 0, obj.transform.localPosition.z);
		return obj;
	}

	public GameObject SpawnRandomObstacle(int x, int y)
	{
		// No obstacle spawning
		if (obstaclePrefabs.Length == 0)
		{
			return null;
		}
		GameObject obj = SpawnObject(obstaclePrefabs[Random.Range(0, obstaclePrefabs.Length)], mapHolder, x, y);
		// Obstacles start at y = 8 above the cell.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 8, obj.transform.localPosition.z);
		return obj;
	}

	public GameObject SpawnMissile(int x, int y)
	{
		// The missile starts 20 units above the cell, and its target marker sits on the cell at
		// ground level.
		float fromHeight = 20f;

		// No missile spawning
		if (missilePrefabs.Length == 0)
		{
			return null;
		}
		GameObject obj = Instantiate(missilePrefabs[Random.Range(0, missilePrefabs.Length)]);
		obj.transform.SetParent(mapHolder);
		// World position is used here, so a mapHolder placed away from the origin would move the
		// missile off its cell.
		obj.transform.position = new Vector3(x * cellSize, fromHeight, y * cellSize);

        GameObject target = Instantiate(missileTargetPrefab);
        target.transform.SetParent(mapHolder);
        target.transform.position = new Vector3(x * cellSize, 0, y * cellSize);

        obj.GetComponent<Missile>().missileTarget = target;
		return obj;
	}

	// Spawn a teleport
	public GameObject SpawnTeleport(int x, int y)
	{
		GameObject obj = SpawnObject(teleportPrefab, mapHolder, x, y);

		Vector2 teleportedCell = new Vector2(x, y);

		// An edge cell sends the player to the cell just inside the opposite edge, e.g. row 0 goes
		// to row rows - 2 = 29 and col 27 goes to col 1.
		if (x == 0)
		{
			teleportedCell.x = rows - 2;
		}
		else if (x == rows - 1)
		{
			teleportedCell.x = 1;
		}
		else if (y == 0)
		{
			teleportedCell.y = cols - 2;
		}
		else if (y == cols - 1)
		{
			teleportedCell.y = 1;
		}
			
		Vector3 teleportedPosition = new Vector3(teleportedCell.x * cellSize, 0, teleportedCell.y * cellSize);
		obj.GetComponent<Teleport>().SetTeleportedPosition(teleportedPosition);
		return obj;
	}

	// Check if an object is inside wall region
	public bool IsGround(int x, int y)
	{
		// Search wall in mapString
		if (mapString[x * this.cols + y] == '|' ||
			mapString[x * this.cols + y] == '_' ||
			mapString[x * this.cols + y] == '-')
		{
			return true;
		}

		return false;
	}

	// Check if an object is inside path
	public bool IsPath(int x, int y)
	{
		// Only a negative index is rejected here; bounds checks before the call keep x and y
		// inside the grid.
		if ((x * this.cols + y) > this.mapString.Length + 1 || (x * this.cols + y) < 0)
		{
			return false;
		}

		// Search wall in mapString
		if (mapString[x * this.cols + y] == ' ' || mapString[x * this.cols + y] == '.' || mapString[x * this.cols + y] == 'o')
		{
			return true;
		}

		return false;
	}

	public List<Character.Direction> FindTurnableDirections (int x, int y)
	{
		List<Character.Direction> directions = new List<Character.Direction>();

		// The UP/DOWN/LEFT/RIGHT labels follow the row and column axes of the grid, not screen
		// directions.
		if (x + 1 < rows && IsPath(x + 1, y))		// Up
		{
			directions.Add(Character.Direction.UP);
		}
		if (x - 1 >= 0 && IsPath(x - 1, y))		// Down
		{
			directions.Add(Character.Direction.DOWN);
		}
		if (y + 1 < cols && IsPath(x, y + 1))		// Right
		{
			directions.Add(Character.Direction.RIGHT);
		}
		if (y - 1 >= 0 && IsPath(x, y - 1))		// Left
		{
			directions.Add(Character.Direction.LEFT);
		}

		return directions;
	}

	public bool CheckDestinationMovable (Vector2 curCellPos, Character.Direction direction)
	{
		Vector2 destCell = MiscUtil.FindDestinationCell(curCellPos, direction);
		if (destCell.x < 0 || destCell.x >= this.rows || destCell.y < 0 || destCell.y >= this.cols)	// If over map region
		{
			return false;
		}
		if (!IsPath((int)destCell.x, (int)destCell.y))		// If destination is not a path
		{
			return false;
		}
		return true;
	}

	// This function is called when key pressed or a swipe from touchpad performed.
	public override void OnSwipeOrKey(Character.Direction direction)
	{
		// Input is ignored while a step is under way (MOVING); the wanted heading is stored even
		// then, so LateUpdate can use it when the current step ends.
		player.nextHeading = direction;
		if (player.state == Character.State.MOVING || direction == Character.Direction.UNDEFINED || player.IsDead())
		{
			return;
		}

		// If the wanted direction is blocked, the player keeps going the current way; if both are
		// blocked, it faces the wanted way and stops.
		if (!CheckDestinationMovable(player.currentCell, direction))
		{
			if (!CheckDestinationMovable(player.currentCell, player.currentHeading))
			{
				// If next direction and current direction are not movable
				player.Turn(direction);
				player.SetState(Character.State.IDLE);
			}
			else
			{
				// Continue on current direction
				player.MoveOneCell(player.currentHeading);
			}
		}
		else
		{
			// Go to/Turn to what we want
			player.MoveOneCell(direction);
		}
	}

	private void LateUpdate()
	{
		if (!Singleton<GameManager>.Instance.isStarted || Singleton<GameManager>.Instance.isPaused)
		{
			return;
		}

		//--- Player State ---//
		// Player finished moving one cell, calculate current position ang finding a new direction
		if (player != null && !player.IsDead() && player.state == Character.State.FINISHED_MOVING)
		{
			// The cell is taken again from the rounded position after each step, so float drift in
			// the tween does not build up.
			player.currentCell.x = Mathf.RoundToInt(player.transform.localPosition.x / cellSize);
			player.currentCell.y = Mathf.RoundToInt(player.transform.localPosition.z / cellSize);
			OnSwipeOrKey(player.nextHeading);
		}

		//--- Enemy State ---//
		for (int i = 0, j = enemies.Count; i < j; ++i) {
			if (enemies[i] != null && !enemies[i].IsDead() && player != null)
			{
				// Enemy finished moving one cell and waiting for POWERING UP, stay at that position and switching state
				if ((enemies[i].state == Character.State.FINISHED_MOVING || enemies[i].state == Character.State.IDLE))
				{
					// The position has to be casted/rounded to int after turning, or twinkle effect
					enemies[i].currentCell.x = Mathf.RoundToInt(enemies[i].transform.localPosition.x / cellSize);
					enemies[i].currentCell.y = Mathf.RoundToInt(enemies[i].transform.localPosition.z / cellSize);
                    // Compute state and find new direction, based on the player's state
                    List<Character.Direction> turnableDirections = FindTurnableDirections((int)enemies[i].currentCell.x, (int)enemies[i].currentCell.y);
                    int distance = MiscUtil.ComputeCellDistance(enemies[i].currentCell, player.currentCell);
                    Character.Direction newDirection = Character.Direction.UNDEFINED;
                    // Enemies wander at random when the player is out of range or dead, chase when
                    // in range, and run away while the player is powered up.
                    if (distance > enemies[i].rangeToAttackOrRun || player.IsDead())
                    {
                        newDirection = MiscUtil.FindRandomDirection(ref turnableDirections, enemies[i].currentHeading);
                    }
                    else if (!player.isPoweredUp)
					{
						newDirection = enemies[i].FindDirectionCloserToPlayer(player.currentCell, ref turnableDirections);
					}
					else
					{
						newDirection = enemies[i].FindDirectionFurtherFromPlayer(player.currentCell, ref turnableDirections);
					}
					enemies[i].MoveOneCell(newDirection);
				}
			}
		}
	}
}
