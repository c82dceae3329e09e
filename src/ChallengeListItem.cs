/*
 * Shows one Sokoban challenge in a list as a small 3D level preview built from prefabs, with text
 * and buttons that change with focus. Whoever creates the item sets mapLevel and levelIndex before
 * Start, which checks whether this level is the one saved as next in PlayerPrefs. For that next
 * level, while ChallengeManager reports it unavailable, the preview goes on layer 14 and a
 * once-a-second timer refreshes the countdown; the player can wait or pay coins in OnUnlockButton.
 * OnSelectButton starts the level through GameManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChallengeListItem : MonoBehaviour {

	public Text				idText;
	public GameObject		selectButton;
	public GameObject		newTag;
	public GameObject 		unlockButton;
	public Text 			unlockButtonText;
    public Transform        mapPreviewContainer;
    public GameObject[]     wallPrefabs;
    public GameObject       boxPrefab;

	int 					UNFOCUSED							=  	1;
	int 					FOCUSED								=   0;

	/// <summary>
	/// Starts at -1, which matches neither constant, so the first OnFocus or OnLostFocus call
	/// always applies its changes; a repeat call in the same state returns at once.
	/// </summary>
	int						focusState							=	-1;
	
	[HideInInspector]
	public int 				levelIndex;
	[HideInInspector]
    public SokobanLevels.Level	mapLevel;

    float 					mapCellSize;
	bool 					isThisNextLevel						=	false;

	void Start()
	{
        string currentLevel = PlayerPrefs.GetString(Constants.PrefKeySokobanNextLevel);
        // A level counts as the next one only when its lines, joined with newlines, equal the
        // saved string exactly.
        isThisNextLevel = (currentLevel.Equals(string.Join("\n", mapLevel.lines)));

		if (isThisNextLevel &&
			!GameManager.Instance.GetComponent<ChallengeManager>().IsChallengeAvailable())
		{
			// Fires UpdateTimerText at once and then every second; the text only changes while
			// this item is focused.
			InvokeRepeating("UpdateTimerText", 0, 1);
		}

        CreatePreviewMap();
	}

    void CreatePreviewMap()
    {
        // The theme's integer value indexes wallPrefabs, so the array needs one prefab per theme
        // value, in order.
        int wallPrefabIndex = (int) GameManager.Instance.pacmanMapManager.currentTheme;
        GameObject wallPrefab = wallPrefabs[wallPrefabIndex];
        // The cell size is the wall mesh's width along x, so tiles placed one cell apart sit edge
        // to edge.
        mapCellSize = wallPrefab.GetComponent<MeshFilter>().sharedMesh.bounds.size.x;

        // following is copied from PacmanMapManager SpawnMapTile
        // Offset, so that the map will be at the center of the game
        float xOffset = -(mapLevel.Height - 1) * mapCellSize / 2; // getting smaller, 0->-800, plus to right, minus to left
        float zOffset = -(mapLevel.Width - 1) * mapCellSize / 2; // getting smaller, 0 -> -120, plus to back, minus to front

        for (int i = 0; i < mapLevel.lines.Length; i ++)
        {
            // Walls get no tile; a floor tile goes on each space lying between walls and on every
            // player, goal or box cell. In the row "  # $ #  " the two leading and two trailing
            // spaces stay empty, while columns 3, 4 and 5 get a tile and column 4 also gets a box.
            bool beforeFirstWall = true;
            for (int j = 0; j < mapLevel.lines[i].Length; j ++)
            {
                if (mapLevel.lines[i][j] == '#')
                {
                    // just don't spawn it
                    beforeFirstWall = false;
                }
                else if (mapLevel.lines[i][j] == ' ')
                {
                    if (!beforeFirstWall)
                    {
                        bool isIslandAtEnd = true;
                        // If no wall follows in the rest of the row, this space lies past the
                        // row's last wall and stays empty.
                        for (int k = j; k < mapLevel.lines[i].Length; k ++)
                        {
                            if (mapLevel.lines[i][k] == '#')
                            {
                                isIslandAtEnd = false;
                                break;
                            }
                        }

                        if (!isIslandAtEnd)
                        {
                            // spawn a wall prefab
                            SpawnMapObject(wallPrefab, i, j, xOffset, zOffset);
                        }
                        else
                        {
                            // don't spawn, this is island at the end
                        }
                    }
                    else
                    {
                        // don't spawn, this is not island
                    }
                }
                else if (mapLevel.lines[i][j] == '@' || 
                         mapLevel.lines[i][j] == '+' || 
                         mapLevel.lines[i][j] == '.')
                {
                    SpawnMapObject(wallPrefab, i, j, xOffset, zOffset);
                }
                else if (mapLevel.lines[i][j] == '$' || 
                         mapLevel.lines[i][j] == '*')
                {
                    SpawnMapObject(wallPrefab, i, j, xOffset, zOffset);
                    SpawnMapObject(boxPrefab, i, j, xOffset, zOffset);
                }
            }
        }

        mapPreviewContainer.localPosition = new Vector3(-(mapLevel.Width * mapCellSize/2), 
                                                        0, 
                                                        -200);
    }

    /// <summary>
    /// x is the row index and y the column index; the row sets the local x position and the column
    /// the local z position. A null prefab, such as an unassigned boxPrefab or theme entry, spawns
    /// nothing.
    /// </summary>
    void SpawnMapObject(GameObject prefab, int x, int y, float xOffset, float yOffset)
    {
        if (prefab == null)
            return;

        GameObject obj = Instantiate (prefab);
        
        if (isThisNextLevel &&
            !GameManager.Instance.GetComponent<ChallengeManager>().IsChallengeAvailable())
        {
            // A locked preview uses layer 14; UpdateTimerText and OnUnlockButton later move the
            // container to layer 5 once the challenge opens.
            obj.layer = 14;
        }
        else
        {
            obj.layer = 5;
        }

        obj.transform.SetParent(mapPreviewContainer);
        obj.transform.localPosition = new Vector3 (x * mapCellSize + xOffset, 0, y * mapCellSize + yOffset); // specific for maze to adjust
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localRotation = Quaternion.identity;
    }

	public void OnFocus()
	{
		if (focusState == FOCUSED)
		    return;

		focusState = FOCUSED;

		idText.gameObject.SetActive(true);

        if (isThisNextLevel)
        {
            UpdateTimerText();
        }
        else
        {
		    selectButton.SetActive(true);
		    newTag.SetActive(false);
		    unlockButton.SetActive(false);
        }

        // Focused, the preview is four times its unfocused scale of 10 and sits further back, at z
        // -600 against -300; either call replaces the position set in CreatePreviewMap.
        mapPreviewContainer.localScale = new Vector3(40, 40, 40);
        mapPreviewContainer.localPosition = new Vector3(0, 0, -600);

		Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.countSound);
	}

	void UpdateTimerText()
	{
		if (focusState == FOCUSED)
		{
			// Availability is checked on every tick, so the first tick after the countdown ends
			// swaps the unlock button for the select button.
			if (GameManager.Instance.GetComponent<ChallengeManager>().IsChallengeAvailable())
			{
				selectButton.SetActive(true);
		    	newTag.SetActive(true);
                idText.text = String.Format("Available Now");
                MiscUtil.SetLayer(mapPreviewContainer.gameObject, 5, true);

				unlockButton.SetActive(false);
				
			}
			else
			{
				selectButton.SetActive(false);
		    	newTag.SetActive(true);

				unlockButton.SetActive(true);
				idText.text = String.Format("Available in {0}", GameManager.Instance.GetComponent<ChallengeManager>().ChallengeTimeSpanLeft());
                unlockButtonText.text = String.Format("Unlock {0}", GameManager.Instance.numCoinsToUnlockNextSokobanChallenge);
			}
		}
	}

	public void OnLostFocus()
	{
		if (focusState == UNFOCUSED)
		    return;
		    
		focusState = UNFOCUSED;

		idText.gameObject.SetActive(false);
		selectButton.SetActive(false);
		unlockButton.SetActive(false);

        mapPreviewContainer.localScale = new Vector3(10, 10, 10);
        mapPreviewContainer.localPosition = new Vector3(0, 0, -300);
	}

	public void OnSelectButton()
	{
        string mapString = String.Join("\n", mapLevel.lines);

        if (!isThisNextLevel)
        {
            GameManager.Instance.NewSokobanMap(mapString, levelIndex, 0);
        }
        else
        {
            // The reward is looked up for the most recently finished challenge: with 3 finished
            // the index is 2, and with none finished the -1 is raised to 0. Other levels pass a
            // reward of 0.
            int lastFinishedChallengeIndex = PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges) - 1;
            int value = GameManager.Instance.GetComponent<ChallengeManager>().GetChallengeRewardValue(
                                    lastFinishedChallengeIndex >= 0 ? lastFinishedChallengeIndex : 0);

            GameManager.Instance.NewSokobanMap(mapString, levelIndex, value);
        }

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
	}

	public void OnUnlockButton()
	{
		int coins = GameManager.Instance.numCoins;
		int toUnlock = GameManager.Instance.numCoinsToUnlockNextSokobanChallenge;

		// Unlocking needs the full price: with 120 coins and a price of 100, 20 remain; with 99
		// nothing is spent.
		if (coins >= toUnlock)
		{
			GameManager.Instance.numCoins -= toUnlock;
			Singleton<UIManager>.Instance.UpdateCoinScore();

			GameObject firecracker = Instantiate(Singleton<UIManager>.Instance.fireCrackerParticlePrefab);
			firecracker.transform.parent = this.transform;

			Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.unlockSound);
			selectButton.SetActive(true);
		    newTag.SetActive(true);
		    unlockButton.SetActive(false);
		    idText.text = String.Format("Challenge {0}", levelIndex+1);
            MiscUtil.SetLayer(mapPreviewContainer.gameObject, 5, true);

		    GameManager.Instance.GetComponent<ChallengeManager>().CheatTimer();
		}
		else
		{
			// Resetting the scale to 1 first makes each failed attempt punch the coin counter from
			// its normal size.
			Singleton<UIManager>.Instance.numCoinsText.transform.localScale = Vector3.one;
	        Singleton<UIManager>.Instance.numCoinsText.transform.DOPunchScale(new Vector3(2, 2, 2), 0.5f, 10, 1);

	        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.uhohSound);
		}
	}
}
