using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the Sokoban challenges from the level file shipped with the game (Resources/SokobanLevels.txt
/// beside the game): levels in the text form, each after a "; id" line, separated by blank lines.
/// </summary>
public class PuzzleLoader
{
	static string LevelFilePath()
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", "SokobanLevels.txt");
	}

	public static SokobanLevels GetAllLevelsCollection()
	{
		SokobanLevels collection = new SokobanLevels();
		string id = string.Empty;
		List<string> lines = new List<string>();
		foreach (string fileLine in File.ReadAllLines(LevelFilePath()))
		{
			string line = fileLine.TrimEnd();
			if (line.StartsWith(";"))
			{
				id = line.Substring(1).Trim();
			}
			else if (line.Length > 0)
			{
				lines.Add(line);
			}
			else if (lines.Count > 0)
			{
				collection.Add(new SokobanLevels.Level(id, string.Join("\n", lines)));
				lines.Clear();
			}
		}
		if (lines.Count > 0)
		{
			collection.Add(new SokobanLevels.Level(id, string.Join("\n", lines)));
		}
		return collection;
	}

	// The levels finished so far, in order
	public static SokobanLevels GetFinishedLevelsCollection()
	{
		SokobanLevels allLevels = GetAllLevelsCollection();
		int numFinished = Math.Min(PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges, 0), allLevels.levels.Length);

		SokobanLevels finishedLevels = new SokobanLevels();
		for (int i = 0; i < numFinished; ++i)
		{
			finishedLevels.Add(allLevels.levels[i]);
		}
		return finishedLevels;
	}

	// Stores the next unfinished level, starting again from the first after the last, and the
	// number of levels.
	public static void LoadNextSokobanLevel()
	{
		SokobanLevels allLevels = GetAllLevelsCollection();
		int numFinished = PlayerPrefs.GetInt(Constants.PrefKeyNumFinishedChallenges, 0);
		SokobanLevels.Level nextLevel = allLevels.levels[numFinished % allLevels.levels.Length];

		PlayerPrefs.SetString(Constants.PrefKeySokobanNextLevel, string.Join("\n", nextLevel.lines));
		PlayerPrefs.SetInt(Constants.PrefKeyNumTotalChallenges, allLevels.levels.Length);
		PlayerPrefs.Save();
	}
}
