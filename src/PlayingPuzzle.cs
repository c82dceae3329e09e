using System.Collections.Generic;

/// <summary>
/// A Sokoban level being played, read from the usual text form: '#' wall, ' ' floor, '.' goal,
/// '$' box, '*' box on a goal, '@' player, '+' player on a goal, lines joined by "\n". x is the
/// line and y the column. A blank counts as floor only between two walls of its line, as the
/// challenge list's preview draws it; other blanks are OUTSIDE.
/// </summary>
public class PlayingPuzzle
{
	Tile[,] tiles;
	Vec2I playerStartPosition;
	Vec2I playerPosition;
	// Box i keeps index i in both arrays.
	Vec2I[] boxStartPositions;
	Vec2I[] boxPositions;

	public PlayingPuzzle(string levelString)
	{
		string[] lines = levelString.Split('\n');
		int height = 0;
		foreach (string line in lines)
		{
			height = System.Math.Max(height, line.Length);
		}

		tiles = new Tile[lines.Length, height];
		List<Vec2I> boxes = new List<Vec2I>();
		for (int x = 0; x < lines.Length; ++x)
		{
			int firstWall = lines[x].IndexOf('#');
			int lastWall = lines[x].LastIndexOf('#');
			for (int y = 0; y < height; ++y)
			{
				char c = (y < lines[x].Length) ? lines[x][y] : ' ';
				if (c == '#')
				{
					tiles[x, y] = Tile.WALL;
				}
				else if (c == '.' || c == '*' || c == '+')
				{
					tiles[x, y] = Tile.GOAL;
				}
				else if (c == ' ' && (firstWall < 0 || y < firstWall || y > lastWall))
				{
					tiles[x, y] = Tile.OUTSIDE;
				}
				else
				{
					tiles[x, y] = Tile.EMPTY;
				}

				if (c == '$' || c == '*')
				{
					boxes.Add(new Vec2I(x, y));
				}
				else if (c == '@' || c == '+')
				{
					playerStartPosition = new Vec2I(x, y);
				}
			}
		}

		boxStartPositions = boxes.ToArray();
		boxPositions = boxes.ToArray();
		playerPosition = playerStartPosition;
	}

	// The number of lines
	public int getWidth()
	{
		return tiles.GetLength(0);
	}

	// The length of the longest line
	public int getHeight()
	{
		return tiles.GetLength(1);
	}

	// A cell beyond the level is OUTSIDE.
	public Tile getTile(int x, int y)
	{
		if (x < 0 || x >= getWidth() || y < 0 || y >= getHeight())
		{
			return Tile.OUTSIDE;
		}
		return tiles[x, y];
	}

	public Vec2I getPlayerStartPosition()
	{
		return playerStartPosition;
	}

	public Vec2I getPlayerPosition()
	{
		return playerPosition;
	}

	public Vec2I[] getBoxStartPositions()
	{
		return (Vec2I[])boxStartPositions.Clone();
	}

	public Vec2I[] getBoxPositions()
	{
		return (Vec2I[])boxPositions.Clone();
	}

	// Won when every box stands on a goal
	public bool isWon()
	{
		foreach (Vec2I box in boxPositions)
		{
			if (tiles[box.x, box.y] != Tile.GOAL)
			{
				return false;
			}
		}
		return true;
	}

	// Moves made by PuzzleController
	internal void setPlayerPosition(Vec2I position)
	{
		playerPosition = position;
	}

	internal void setBoxPosition(int index, Vec2I position)
	{
		boxPositions[index] = position;
	}
}
