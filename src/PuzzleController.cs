using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the steps of a Sokoban puzzle on MiscUtil's axes (UP x + 1, DOWN x - 1, RIGHT y + 1, LEFT
/// y - 1). A step pushes at most one box, into a free cell; a blocked step changes nothing.
/// </summary>
public class PuzzleController
{
	PlayingPuzzle puzzle;
	// For each step taken: where the player came from, and the box it pushed or -1
	List<Vec2I> playerTrail = new List<Vec2I>();
	List<int> pushedBoxes = new List<int>();
	bool anyBoxesMoved;

	public void setPuzzle(PlayingPuzzle puzzle)
	{
		this.puzzle = puzzle;
		playerTrail.Clear();
		pushedBoxes.Clear();
		anyBoxesMoved = false;
	}

	public PlayingPuzzle getPuzzle()
	{
		return puzzle;
	}

	public void key(Character.Direction direction)
	{
		Vec2I from = puzzle.getPlayerPosition();
		Vec2I to = Neighbour(from, direction);
		if (!IsFloor(to))
		{
			return;
		}

		int box = BoxAt(to);
		if (box >= 0)
		{
			Vec2I boxTo = Neighbour(to, direction);
			if (!IsFloor(boxTo) || BoxAt(boxTo) >= 0)
			{
				return;
			}
			puzzle.setBoxPosition(box, boxTo);
		}

		puzzle.setPlayerPosition(to);
		playerTrail.Add(from);
		pushedBoxes.Add(box);
		anyBoxesMoved = (box >= 0);
	}

	// The number of steps taken
	public int getMovesLength()
	{
		return playerTrail.Count;
	}

	// Whether the last step pushed a box
	public bool isAnyBoxesMoved()
	{
		return anyBoxesMoved;
	}

	// Takes back the last step; a pushed box goes back to where the player stands.
	public void undo()
	{
		int last = playerTrail.Count - 1;
		if (last < 0)
		{
			return;
		}

		if (pushedBoxes[last] >= 0)
		{
			puzzle.setBoxPosition(pushedBoxes[last], puzzle.getPlayerPosition());
		}
		puzzle.setPlayerPosition(playerTrail[last]);
		playerTrail.RemoveAt(last);
		pushedBoxes.RemoveAt(last);
	}

	// Back to the start, with no steps taken
	public void reset()
	{
		puzzle.setPlayerPosition(puzzle.getPlayerStartPosition());
		Vec2I[] boxStartPositions = puzzle.getBoxStartPositions();
		for (int i = 0; i < boxStartPositions.Length; ++i)
		{
			puzzle.setBoxPosition(i, boxStartPositions[i]);
		}
		playerTrail.Clear();
		pushedBoxes.Clear();
		anyBoxesMoved = false;
	}

	Vec2I Neighbour(Vec2I cell, Character.Direction direction)
	{
		Vector2 next = MiscUtil.FindDestinationCell(new Vector2(cell.x, cell.y), direction);
		return new Vec2I(Mathf.RoundToInt(next.x), Mathf.RoundToInt(next.y));
	}

	bool IsFloor(Vec2I cell)
	{
		Tile tile = puzzle.getTile(cell.x, cell.y);
		return tile == Tile.EMPTY || tile == Tile.GOAL;
	}

	int BoxAt(Vec2I cell)
	{
		Vec2I[] boxPositions = puzzle.getBoxPositions();
		for (int i = 0; i < boxPositions.Length; ++i)
		{
			if (boxPositions[i].x == cell.x && boxPositions[i].y == cell.y)
			{
				return i;
			}
		}
		return -1;
	}
}
