/// <summary>
/// A cell of a Sokoban puzzle. OUTSIDE is a blank beyond the walls, which gets no tile.
/// </summary>
public enum Tile
{
	EMPTY,
	WALL,
	GOAL,
	OUTSIDE,
}
