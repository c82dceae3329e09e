/*
 * Holds the prefab sets for four map themes along with the shared grid size and cell size, and
 * offers helpers that build a map under a holder transform. GenerateNewTheme picks a theme, copies
 * its prefab set into grounds, groundObjects and road, and switches weather, music and sky. It has
 * to run before any cells are spawned, because spawning reads those fields. Cell (x, y) maps to
 * local position (x * cellSize, 0, y * cellSize). The logo, bird and spawned objects go under a
 * given parent and the player under mapHolder, so DeleteMap clears them together.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;

public class MapManager : MonoBehaviour
{
	public enum MapTheme
	{
		FOREST_SUMMER,
		FOREST_AUTUMN,
		FOREST_WINTER,
        QUANTUM
    }

    // Chaos variable in scene
    public int borderRows;
    public int borderCols;
    public GameObject logoPrefab;
    public GameObject birdPrefab;

    public GameObject[] summerGroundsPrefabs;
    public GameObject[] summerTreesPrefabs;
    public GameObject summerRoadPrefab;
    public GameObject[] winterGroundsPrefabs;
    public GameObject[] winterTreesPrefabs;
    public GameObject winterRoadPrefab;
    public GameObject[] autumnGroundsPrefabs;
    public GameObject[] autumnTreesPrefabs;
    public GameObject autumnRoadPrefab;
    public GameObject roadPrefab;
    public GameObject[] quantumGroundsPrefabs;
    public GameObject[] quantumObjectsPrefabs;
    public GameObject quantumRoadPrefab;

    // Hiden variable in scene
    [HideInInspector]
    public Player player;
    [HideInInspector]
    public Transform mapHolder;
    /// <summary>
    /// Prefab set for the current theme, null until GenerateNewTheme assigns it.
    /// </summary>
    protected GameObject[] grounds;
    protected GameObject[] groundObjects;
    protected GameObject road;
    [HideInInspector]
    public MapTheme currentTheme = MapTheme.QUANTUM;
    [HideInInspector]
    public float cellSize = 1.6f;
    [HideInInspector]
    public int rows = 31;
    [HideInInspector]
    public int cols = 28;

    protected void GenerateNewTheme()
    {
        // Before the first replay the theme is always QUANTUM.
        if (Singleton<GameManager>.Instance.allTimeReplayCount < 1)
        {
            currentTheme = MapTheme.QUANTUM;
        }
        else
        {
            System.Array values = System.Enum.GetValues(typeof(MapTheme));
            List<MapTheme> availThemes = new List<MapTheme>((MapTheme[])values);
            // Removing the current theme guarantees a different one. With four themes, three
            // remain, and the integer Random.Range excludes its upper bound, so the index stays in
            // range.
            availThemes.Remove(currentTheme);
            // Choose a theme randomly
            currentTheme = availThemes[Random.Range(0, availThemes.Count)];
        }

        // Stop current active weather
        Singleton<WeatherManager>.Instance.StopWeather();
        if (currentTheme == MapTheme.FOREST_SUMMER)
        {
            grounds = summerGroundsPrefabs;
            groundObjects = summerTreesPrefabs;
            road = roadPrefab;
            // The returned flag tells whether rain started, and the music is chosen to match.
            bool rain = Singleton<WeatherManager>.Instance.StartRainyWeather(0.25f);
            if (rain)
            {
                Singleton<SoundManager>.Instance.PlayBackgroundMusic(Singleton<SoundManager>.Instance.rainMusic);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlayBackgroundMusic(Singleton<SoundManager>.Instance.summerMusic);
            }
            Singleton<UIManager>.Instance.bkgCamera.GetComponent<BackgroundController>().SetBackgroundSkyColorsForForestSummer();
        }
        else if (currentTheme == MapTheme.FOREST_WINTER)
        {
            grounds = winterGroundsPrefabs;
            groundObjects = winterTreesPrefabs;
            road = roadPrefab;
            Singleton<WeatherManager>.Instance.StartSnowyWeather(1f);
            Singleton<SoundManager>.Instance.PlayBackgroundMusic(Singleton<SoundManager>.Instance.winterMusic);
            Singleton<UIManager>.Instance.bkgCamera.GetComponent<BackgroundController>().SetBackgroundSkyColorsForForestWinter();
        }
        else if (currentTheme == MapTheme.FOREST_AUTUMN)
        {
            grounds = autumnGroundsPrefabs;
            groundObjects = autumnTreesPrefabs;
            road = roadPrefab;
            bool rain = Singleton<WeatherManager>.Instance.StartRainyWeather(0.75f);
            if (rain)
            {
                Singleton<SoundManager>.Instance.PlayBackgroundMusic(Singleton<SoundManager>.Instance.rainMusic);
            }
            else
            {
                Singleton<SoundManager>.Instance.PlayBackgroundMusic(Singleton<SoundManager>.Instance.summerMusic);
            }
            Singleton<UIManager>.Instance.bkgCamera.GetComponent<BackgroundController>().SetBackgroundSkyColorsForForestAutumn();
        }
        else if (currentTheme == MapTheme.QUANTUM)
        {
            grounds = quantumGroundsPrefabs;
            groundObjects = quantumObjectsPrefabs;
            // QUANTUM starts no weather after the earlier stop.
            road = quantumRoadPrefab;
            Singleton<SoundManager>.Instance.PlayBackgroundMusic(Singleton<SoundManager>.Instance.quantumMusic);
            Singleton<UIManager>.Instance.bkgCamera.GetComponent<BackgroundController>().SetBackgroundSkyWithStarsForQuantum();
        }
    }

    // Destroy all objects in scene, and delete
    public void DeleteMap()
    {
        if (mapHolder != null)
        {
            // Destroying the holder also destroys every object parented to it.
            Destroy(mapHolder.gameObject);
        }
    }

    // Spawn Logo in scene for menu
    protected GameObject SpawnLogo(Transform parent)
    {
        GameObject logoObj = Instantiate(logoPrefab);
        logoObj.transform.SetParent(parent);
        // Reusing the prefab's own local position keeps the logo at its authored offset under the
        // new parent.
        logoObj.transform.localPosition = logoPrefab.transform.localPosition;
        return logoObj;
    }

    // Bird flying back and forth for fun in scene
    protected GameObject SpawnBirdFlyingBackAndForth(Transform parent)
    {
        GameObject birdObj = Instantiate(birdPrefab);
        birdObj.transform.SetParent(parent);
        birdObj.GetComponent<Bird>().RepeatFlyAcross(this);
        return birdObj;
    }

    // Spawn path background
    protected GameObject SpawnPathBackground(Transform parent)
    {
        // The box is only a hidden surface tagged "Ground" on layer 12; its renderer is turned
        // off below, so the material colour is not shown.
        Material newMat = new Material(Shader.Find("Diffuse"));
        newMat.color = new Color(64 / 255f, 64 / 255f, 64 / 255f);
        GameObject bgObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
        bgObj.layer = 12;       // Wall Layer
        bgObj.tag = "Ground";
        bgObj.transform.SetParent(parent);
        bgObj.GetComponent<MeshRenderer>().enabled = false;
        // The box is centred on the grid. With rows 31, cols 28 and cellSize 1.6, the centre is
        // (24, -1, 21.6), and a height of 2 puts the top face at y 0.
        bgObj.transform.localPosition = new Vector3((rows - 1) * cellSize / 2, -1, (cols - 1) * cellSize / 2);
        // The width spans the border on both sides, so rows 31 and borderRows 0 give 31 * 1.6 =
        // 49.6.
        bgObj.transform.localScale = new Vector3((rows + 2 * borderRows) * cellSize, 2, (cols + 2 * borderCols) * cellSize);
        return bgObj;
    }

    // *** Map Object Spawning *** //
    // Spawn an object in a map coordinate
    protected GameObject SpawnObject(GameObject prefab, Transform parent, int x, int y)
    {
        // Returns null for a missing prefab or parent, so callers that use the result must check
        // it.
        if (prefab == null || parent == null)
        {
            return null;
        }

        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(parent);
        // Cell x goes to world X and y to Z, so cell (3, 5) with cellSize 1.6 lands at (4.8, 0,
        // 8).
        obj.transform.localPosition = new Vector3(x * cellSize, 0, y * cellSize);
        // Random.Range with ints yields 0 to 3, giving a random quarter-turn yaw.
        obj.transform.localRotation = Quaternion.Euler(0.0f, Random.Range(0, 4) * 90, 0.0f);
        return obj;
    }

    // Spawn the player at specific position with given type
    protected void SpawnPlayer(GameObject playerPrefab, Vector2 cellPos)
    {
        // Removing any old player first keeps a single player and stops the camera following the
        // destroyed one.
        DestroyPlayer();
        player = Instantiate(playerPrefab).GetComponent<Player>();
        player.transform.SetParent(this.mapHolder);
        player.ShowUpAtCell(cellPos, cellSize);
        player.StartSpeaking();
        // Camera.main must carry a SmoothFollow component.
        Camera.main.GetComponent<SmoothFollow>().Follow(player.transform);
    }

    // Spawn the player at the start cell of its type
    protected void SpawnPlayer(GameObject playerPrefab)
    {
        // The start cell is read from the prefab's Player component.
        SpawnPlayer(playerPrefab, playerPrefab.GetComponent<Player>().startCell);
    }

    // Destroy the player if exists
    public void DestroyPlayer()
    {
        // Unity's object truth test is false for a destroyed player as well as for null.
        if (player)
        {
            Destroy(player.gameObject);
            Camera.main.GetComponent<SmoothFollow>().UnFollow();
        }
    }

    // Move the player to a specific direction
    public virtual void OnSwipeOrKey(Character.Direction direction)
    {
        
    }
}
