using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes a random maze of 31 rows by 28 columns and gives it as one row-major string (index
/// row * 28 + col) in the characters PacmanMapManager reads: '|' wall, '-' the house's door, '.'
/// path with a dot, 'o' path with a power-up, ' ' path without a dot.
///
/// The left half (columns 0 to 13) is a lattice: nodes at odd rows and odd columns, joined by
/// corridors one cell long, so corridors are one cell wide. A random spanning tree over the nodes
/// makes every path reachable, and a node left with one way out gets another, so there is no dead
/// end. The right half mirrors it (column c and 27 - c). Column 13 touches its mirror, column 14,
/// so its nodes are only joined to the left; a corridor up or down there would be two cells wide.
///
/// Paths in every maze, to start characters on:
/// - the player's start, (7, 13) and (7, 14), without dots;
/// - the ring around the house (rows 12 to 16, columns 10 to 17), without dots: rows 11 and 17 at
///   columns 9 to 18, columns 9 and 18 at rows 11 to 17; e.g. enemies at (17, 10), (17, 12),
///   (17, 15) and (17, 17).
/// </summary>
public class PacmanMapGenerator
{
	const int rows = 31;
	const int cols = 28;
	const int halfCols = 14;
	const int middleCol = halfCols - 1;
	const int playerStartRow = 7;

	// Share of the optional nodes of column 13, each a corridor across the middle
	const float middleCrossingRate = 0.4f;
	// Share of the corridors left out of the spanning tree that are added back as loops
	const float extraLoopRate = 0.1f;

	char[] tiles;
	// The left half; the right half mirrors it
	bool[,] path;
	int[] parent;

	public void GenRandom()
	{
		path = new bool[rows, halfCols];
		parent = new int[rows * halfCols];
		for (int i = 0; i < parent.Length; ++i)
		{
			parent[i] = i;
		}

		// Nodes outside the house; column 13 keeps some of its nodes, besides the ones that the
		// ring and the player's start need.
		for (int r = 1; r < rows; r += 2)
		{
			for (int c = 1; c < halfCols; c += 2)
			{
				if (IsHouse(r, c))
				{
					continue;
				}
				if (c == middleCol && r != playerStartRow && r != 11 && r != 17 && Random.value >= middleCrossingRate)
				{
					continue;
				}
				path[r, c] = true;
			}
		}

		// The ring around the house
		Carve(11, 9, 11, 11);
		Carve(11, 11, 11, 13);
		Carve(17, 9, 17, 11);
		Carve(17, 11, 17, 13);
		Carve(11, 9, 13, 9);
		Carve(13, 9, 15, 9);
		Carve(15, 9, 17, 9);

		// A node of column 13 is joined to the left and to its mirror.
		for (int r = 1; r < rows; r += 2)
		{
			if (path[r, middleCol])
			{
				Carve(r, middleCol - 2, r, middleCol);
			}
		}

		// One or two tunnels through the left and right borders, straight for a few cells
		List<int> tunnelRows = new List<int>();
		for (int r = 3; r < rows - 3; r += 2)
		{
			tunnelRows.Add(r);
		}
		Shuffle(tunnelRows);
		int numTunnels = Random.Range(1, 3);
		for (int i = 0; i < numTunnels; ++i)
		{
			path[tunnelRows[i], 0] = true;
			Carve(tunnelRows[i], 1, tunnelRows[i], 3);
		}

		// A random spanning tree over the nodes
		List<int[]> corridors = new List<int[]>();
		for (int r = 1; r < rows; r += 2)
		{
			for (int c = 1; c < halfCols; c += 2)
			{
				if (CanCarve(r, c, r, c + 2))
				{
					corridors.Add(new int[] { r, c, r, c + 2 });
				}
				if (c != middleCol && CanCarve(r, c, r + 2, c))
				{
					corridors.Add(new int[] { r, c, r + 2, c });
				}
			}
		}
		Shuffle(corridors);
		List<int[]> leftOut = new List<int[]>();
		foreach (int[] corridor in corridors)
		{
			if (Find(corridor[0] * halfCols + corridor[1]) != Find(corridor[2] * halfCols + corridor[3]))
			{
				Carve(corridor[0], corridor[1], corridor[2], corridor[3]);
			}
			else
			{
				leftOut.Add(corridor);
			}
		}

		// No dead ends: a node with one way out gets another, to a node with one way out when
		// there is one.
		for (int r = 1; r < rows; r += 2)
		{
			for (int c = 1; c < halfCols; c += 2)
			{
				if (!path[r, c] || CountWays(r, c) >= 2)
				{
					continue;
				}
				List<int[]> choices = leftOut.FindAll(corridor => IsEnd(corridor, r, c) && !IsCarved(corridor));
				List<int[]> toDeadEnds = choices.FindAll(corridor => CountWays(corridor[0] + corridor[2] - r, corridor[1] + corridor[3] - c) < 2);
				if (toDeadEnds.Count > 0)
				{
					choices = toDeadEnds;
				}
				int[] chosen = choices[Random.Range(0, choices.Count)];
				Carve(chosen[0], chosen[1], chosen[2], chosen[3]);
			}
		}

		// A few more loops
		foreach (int[] corridor in leftOut)
		{
			if (!IsCarved(corridor) && Random.value < extraLoopRate)
			{
				Carve(corridor[0], corridor[1], corridor[2], corridor[3]);
			}
		}

		WriteTiles();
	}

	public string GetTiles()
	{
		return new string(tiles);
	}

	void WriteTiles()
	{
		tiles = new char[rows * cols];
		for (int r = 0; r < rows; ++r)
		{
			for (int c = 0; c < cols; ++c)
			{
				int leftCol = (c < halfCols) ? c : cols - 1 - c;
				char tile;
				if (!path[r, leftCol])
				{
					// The door on top of the house stays ground.
					tile = (r == 16 && leftCol == middleCol) ? '-' : '|';
				}
				else if (IsRing(r, leftCol) || (r == playerStartRow && leftCol == middleCol) || (leftCol <= 2 && path[r, 0]))
				{
					// The ring, the player's start and the tunnels have no dots.
					tile = ' ';
				}
				else
				{
					tile = '.';
				}
				tiles[r * cols + c] = tile;
			}
		}

		// Two power-ups near the bottom corners and two near the top ones
		int[] powerUpRows = { 3 + 2 * Random.Range(0, 2), 25 + 2 * Random.Range(0, 2) };
		foreach (int r in powerUpRows)
		{
			int c = 3 + 2 * Random.Range(0, 2);
			tiles[r * cols + c] = 'o';
			tiles[r * cols + cols - 1 - c] = 'o';
		}
	}

	bool IsHouse(int r, int c)
	{
		return r >= 12 && r <= 16 && c >= 10 && c <= 17;
	}

	bool IsRing(int r, int leftCol)
	{
		return ((r == 11 || r == 17) && leftCol >= 9) || (leftCol == 9 && r >= 11 && r <= 17);
	}

	bool CanCarve(int r1, int c1, int r2, int c2)
	{
		return r2 < rows && c2 < halfCols && path[r1, c1] && path[r2, c2];
	}

	// Opens both nodes and the cell between them.
	void Carve(int r1, int c1, int r2, int c2)
	{
		path[r1, c1] = true;
		path[r2, c2] = true;
		path[(r1 + r2) / 2, (c1 + c2) / 2] = true;
		parent[Find(r1 * halfCols + c1)] = Find(r2 * halfCols + c2);
	}

	bool IsCarved(int[] corridor)
	{
		return path[(corridor[0] + corridor[2]) / 2, (corridor[1] + corridor[3]) / 2];
	}

	bool IsEnd(int[] corridor, int r, int c)
	{
		return (corridor[0] == r && corridor[1] == c) || (corridor[2] == r && corridor[3] == c);
	}

	// Open neighbours of a node; column 13's right neighbour is its mirror, and a tunnel's end at
	// column 0 leads on through the border.
	int CountWays(int r, int c)
	{
		int ways = 0;
		if (path[r - 1, c]) ways++;
		if (path[r + 1, c]) ways++;
		if (path[r, c - 1]) ways++;
		if (c == middleCol || path[r, c + 1]) ways++;
		return ways;
	}

	int Find(int i)
	{
		while (parent[i] != i)
		{
			parent[i] = parent[parent[i]];
			i = parent[i];
		}
		return i;
	}

	void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; --i)
		{
			int j = Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}
}
