/// <summary>
/// A cell of a Sokoban puzzle: x is the line of the level and y the column.
/// </summary>
public struct Vec2I
{
	public int x;
	public int y;

	public Vec2I(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
