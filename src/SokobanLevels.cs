/// <summary>
/// A collection of Sokoban levels in their text form.
/// </summary>
public class SokobanLevels
{
	public class Level
	{
		public string id;
		public string[] lines;

		// map: the level's lines joined by "\n"
		public Level(string id, string map)
		{
			this.id = id;
			this.lines = map.Split('\n');
		}

		// The length of the longest line
		public int Width
		{
			get
			{
				int width = 0;
				foreach (string line in lines)
				{
					width = System.Math.Max(width, line.Length);
				}
				return width;
			}
		}

		// The number of lines
		public int Height
		{
			get { return lines.Length; }
		}
	}

	public Level[] levels = new Level[0];

	public void Add(Level level)
	{
		System.Array.Resize(ref levels, levels.Length + 1);
		levels[levels.Length - 1] = level;
	}
}
