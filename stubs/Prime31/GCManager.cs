// Stand-in for Prime31's leaderboard plugin (Prime31.GCManager, a scene component): ReportScore
// keeps the best score reported; ShowLeaderBoard prints `[leaderboard] best N` on stdout.
using System;
using UnityEngine;

namespace Prime31
{
	public class GCManager : MonoBehaviour
	{
		int bestScore;

		public void ReportScore(int score)
		{
			if (score > bestScore) {
				bestScore = score;
			}
		}

		public void ShowLeaderBoard()
		{
			Console.Out.WriteLine("[leaderboard] best " + bestScore);
		}
	}
}
