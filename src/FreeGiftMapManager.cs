using UnityEngine;

/// <summary>
/// A small map of a new theme where a helicopter brings a gift box and drops it over the middle
/// cell, giftDroppingSpot; the box falls onto the hidden "Ground" and, landing, shows the free
/// gift panel.
/// </summary>
public class FreeGiftMapManager : MapManager
{
	public GameObject helicopterPrefab;
	public GameObject giftBoxPrefab;

	[HideInInspector]
	public Transform giftDroppingSpot;

	public void NewMap(int giftValue)
	{
		GenerateNewTheme();
		SetupScene();
		BringGiftBox(giftValue);
	}

	private void SetupScene()
	{
		DeleteMap();

		// A 5 x 5 road square ringed by two cells of ground and trees.
		rows = 5;
		cols = 5;
		borderRows = 2;
		borderCols = 2;

		// Create new map holder
		mapHolder = new GameObject("FreeGiftMap").transform;

		// The box lands on this hidden surface; its top is at the tiles' height.
		SpawnPathBackground(mapHolder);

		for (int row = -borderRows; row < rows + borderRows; ++row)
		{
			for (int col = -borderCols; col < cols + borderCols; ++col)
			{
				if (row < 0 || row >= rows || col < 0 || col >= cols)
				{
					if (grounds != null && grounds.Length > 0)
					{
						SpawnObject(grounds[0], mapHolder, row, col);
					}
					if (groundObjects != null && groundObjects.Length > 0)
					{
						SpawnObject(groundObjects[Random.Range(0, groundObjects.Length)], mapHolder, row, col);
					}
				}
				else if (road != null)
				{
					SpawnObject(road, mapHolder, row, col);
				}
			}
		}

		// The middle cell, at ground level.
		giftDroppingSpot = new GameObject("GiftDroppingSpot").transform;
		giftDroppingSpot.SetParent(mapHolder);
		giftDroppingSpot.localPosition = new Vector3((rows / 2) * cellSize, 0, (cols / 2) * cellSize);
	}

	private void BringGiftBox(int giftValue)
	{
		GameObject giftBox = Instantiate(giftBoxPrefab);
		giftBox.GetComponent<GiftBox>().numRewardedCoins = giftValue;

		// The helicopter flies in the map's own space, so it is given the spot's local position;
		// it drops the box from its height over that point.
		GameObject helicopter = Instantiate(helicopterPrefab);
		helicopter.transform.SetParent(mapHolder);
		helicopter.GetComponent<Helicopter>().BringCargo(giftBox, giftDroppingSpot.localPosition);
	}
}
