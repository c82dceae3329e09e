/*
 * Plays small Sokoban levels through PuzzleController and PlayingPuzzle: reading tiles and start
 * cells, steps and pushes, blocked steps, undo, reset and winning.
 */
using Xunit;

public class PuzzleControllerTests
{
	// Line 1: player at (1, 1), box at (1, 3), goal at (1, 5); RIGHT is y + 1.
	const string Corridor = "#######\n#@ $ .#\n#######";

	static PuzzleController Play(string level)
	{
		PuzzleController controller = new PuzzleController();
		controller.setPuzzle(new PlayingPuzzle(level));
		return controller;
	}

	/// <summary>
	/// Cells are (row, column): x counts lines down and y counts characters across.
	/// </summary>
	static void AssertCell(int x, int y, Vec2I cell)
	{
		Assert.Equal(x, cell.x);
		Assert.Equal(y, cell.y);
	}

	[Fact]
	public void ReadsTheLevel()
	{
		// Rows are lines and columns are characters: getWidth gives the 4 lines and getHeight the
		// 6 characters of each line.
		PlayingPuzzle puzzle = new PlayingPuzzle("  ####\n###  #\n#@$. #\n######");
		Assert.Equal(4, puzzle.getWidth());
		Assert.Equal(6, puzzle.getHeight());
		// Leading blanks outside the walls read as OUTSIDE, the inner blank (1, 3) as EMPTY, and
		// the box cell (2, 2) as EMPTY floor, the box itself being listed apart.
		Assert.Equal(Tile.OUTSIDE, puzzle.getTile(0, 0));
		Assert.Equal(Tile.WALL, puzzle.getTile(0, 2));
		Assert.Equal(Tile.EMPTY, puzzle.getTile(1, 3));
		Assert.Equal(Tile.EMPTY, puzzle.getTile(2, 2));
		Assert.Equal(Tile.GOAL, puzzle.getTile(2, 3));
		AssertCell(2, 1, puzzle.getPlayerStartPosition());
		AssertCell(2, 2, puzzle.getBoxStartPositions()[0]);
	}

	[Fact]
	public void StepsPushTheBoxOntoTheGoalAndWin()
	{
		PuzzleController controller = Play(Corridor);
		controller.key(Character.Direction.RIGHT);
		Assert.False(controller.isAnyBoxesMoved());
		// The first step only walks to (1, 2); the second pushes the box from (1, 3) to (1, 4).
		controller.key(Character.Direction.RIGHT);
		Assert.True(controller.isAnyBoxesMoved());
		AssertCell(1, 3, controller.getPuzzle().getPlayerPosition());
		AssertCell(1, 4, controller.getPuzzle().getBoxPositions()[0]);
		Assert.False(controller.getPuzzle().isWon());

		// The third push puts the box on the goal: three moves, and the level is won.
		controller.key(Character.Direction.RIGHT);
		Assert.Equal(3, controller.getMovesLength());
		Assert.True(controller.getPuzzle().isWon());
	}

	[Fact]
	public void BlockedStepsChangeNothing()
	{
		// Into a wall (LEFT and UP), a box against a wall, two boxes in a row
		PuzzleController controller = Play("#####\n#@$ #\n#####");
		controller.key(Character.Direction.LEFT);
		controller.key(Character.Direction.UP);
		controller.key(Character.Direction.RIGHT);
		controller.key(Character.Direction.RIGHT);
		// Only the first RIGHT counts, pushing the box to (1, 3); the second would push it into
		// the wall.
		Assert.Equal(1, controller.getMovesLength());
		AssertCell(1, 2, controller.getPuzzle().getPlayerPosition());
		AssertCell(1, 3, controller.getPuzzle().getBoxPositions()[0]);

		controller = Play("######\n#@$$ #\n######");
		controller.key(Character.Direction.RIGHT);
		Assert.Equal(0, controller.getMovesLength());
		AssertCell(1, 1, controller.getPuzzle().getPlayerPosition());
	}

	[Fact]
	public void UndoTakesBackTheLastStepAndResetReturnsToTheStart()
	{
		PuzzleController controller = Play(Corridor);
		controller.key(Character.Direction.RIGHT);
		controller.key(Character.Direction.RIGHT);
		controller.undo();
		// Undo takes back only the push: one move left, player at (1, 2), box back at (1, 3).
		Assert.Equal(1, controller.getMovesLength());
		AssertCell(1, 2, controller.getPuzzle().getPlayerPosition());
		AssertCell(1, 3, controller.getPuzzle().getBoxPositions()[0]);

		controller.key(Character.Direction.RIGHT);
		controller.key(Character.Direction.RIGHT);
		controller.reset();
		Assert.Equal(0, controller.getMovesLength());
		AssertCell(1, 1, controller.getPuzzle().getPlayerPosition());
		AssertCell(1, 3, controller.getPuzzle().getBoxPositions()[0]);
		Assert.False(controller.getPuzzle().isWon());
	}
}
