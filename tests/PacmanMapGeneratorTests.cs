/*
 * Generates mazes from fixed seeds and checks the rules each must keep: size and tile set,
 * left-right mirror, enemy house and ring, closed edges, tunnels, no dead ends or wide corridors,
 * one connected network, start cells and power-ups.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PacmanMapGeneratorTests
{
	/// <summary>
	/// The map is one string, row after row: cell (r, c) is map[r * Cols + c].
	/// </summary>
	const int Rows = 31;
	const int Cols = 28;

	static string Generate(int seed)
	{
		Engine.Reset();
		Engine.Seed(seed);
		PacmanMapGenerator generator = new PacmanMapGenerator();
		generator.GenRandom();
		return generator.GetTiles();
	}

	static bool IsPath(char tile)
	{
		return tile == ' ' || tile == '.' || tile == 'o';
	}

	// Path neighbours, a tunnel's border cell leading on to the opposite border
	static List<int> PathNeighbours(string map, int r, int c)
	{
		List<int> neighbours = new List<int>();
		int[,] steps = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };
		for (int i = 0; i < 4; i++)
		{
			int nr = r + steps[i, 0];
			// Adding Cols before the modulo keeps the wrap positive: from c = 0 a step left gives
			// (0 - 1 + 28) % 28 = 27.
			int nc = (c + steps[i, 1] + Cols) % Cols;
			if (nr >= 0 && nr < Rows && IsPath(map[nr * Cols + nc]))
			{
				neighbours.Add(nr * Cols + nc);
			}
		}
		return neighbours;
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(17)]
	[InlineData(2024)]
	public void MazeKeepsTheRules(int seed)
	{
		string map = Generate(seed);
		Assert.Equal(Rows * Cols, map.Length);
		Assert.All(map, tile => Assert.Contains(tile, "|_-. o"));

		int pathCount = 0;
		int firstPath = -1;
		for (int r = 0; r < Rows; r++)
		{
			for (int c = 0; c < Cols; c++)
			{
				char tile = map[r * Cols + c];
				// Each row must mirror itself: column 0 equals column 27, 1 equals 26, and so on.
				Assert.Equal(tile, map[r * Cols + Cols - 1 - c]);

				bool house = r >= 12 && r <= 16 && c >= 10 && c <= 17;
				// The house spans rows 12 to 16 and columns 10 to 17; the ring is the one-cell
				// band around it, rows 11 to 17 and columns 9 to 18.
				bool ring = !house && r >= 11 && r <= 17 && c >= 9 && c <= 18;
				if (house) Assert.False(IsPath(tile));
				if (ring) Assert.Equal(' ', tile);
				if (r == 0 || r == Rows - 1) Assert.False(IsPath(tile));
				if (c == 0 && IsPath(tile))
				{
					// A tunnel: both ends and the cells the teleports land on, without dots
					for (int tc = 0; tc <= 2; tc++)
					{
						Assert.Equal(' ', map[r * Cols + tc]);
					}
				}

				if (!IsPath(tile)) continue;
				pathCount++;
				if (firstPath < 0) firstPath = r * Cols + c;
				// No dead ends
				Assert.True(PathNeighbours(map, r, c).Count >= 2, string.Format("dead end at ({0}, {1})", r, c));
				// Corridors one cell wide: no 2 x 2 block of paths
				if (r + 1 < Rows && c + 1 < Cols)
				{
					Assert.False(IsPath(map[r * Cols + c + 1]) && IsPath(map[(r + 1) * Cols + c]) && IsPath(map[(r + 1) * Cols + c + 1]));
				}
			}
		}

		// Every path reachable from every other
		HashSet<int> seen = new HashSet<int> { firstPath };
		Queue<int> queue = new Queue<int>(seen);
		while (queue.Count > 0)
		{
			int cell = queue.Dequeue();
			foreach (int next in PathNeighbours(map, cell / Cols, cell % Cols))
			{
				if (seen.Add(next)) queue.Enqueue(next);
			}
		}
		// The breadth-first search uses the same wrapping neighbours, so reaching every path cell
		// proves one connected network, tunnels included.
		Assert.Equal(pathCount, seen.Count);

		// The start cells: the player's and the enemies' on the ring
		Assert.Equal(' ', map[7 * Cols + 13]);
		Assert.Equal(' ', map[7 * Cols + 14]);

		// Splitting on 'o' gives one more piece than there are power-ups.
		int powerUps = map.Split('o').Length - 1;
		Assert.InRange(powerUps, 2, 8);
		Assert.Contains('.', map);
	}

	[Fact]
	public void SeedsGiveDifferentMazes()
	{
		Assert.NotEqual(Generate(1), Generate(2));
	}
}
