using System;
using System.IO;
using System.Text;

/// <summary>
/// Plays the example as a person would: a fresh data folder, the splash, then typed commands.
/// What the stand-ins print (urls, ads, shares, the leaderboard) is kept in Printed.
/// </summary>
public class ExampleSession : IDisposable
{
	public readonly string DataDir;
	public ExampleHost Host;
	readonly StringWriter printed = new StringWriter();
	readonly TextWriter oldOut;

	public ExampleSession(int seed = 1)
	{
		DataDir = Path.Combine(Path.GetTempPath(), "maze-tests-" + Guid.NewGuid().ToString("N"));
		oldOut = Console.Out;
		Console.SetOut(printed);
		Launch(seed);
	}

	public string Printed { get { return printed.ToString(); } }

	/// <summary>Starts the game on the same data folder and waits through the splash.</summary>
	public void Launch(int seed = 1)
	{
		Host = new ExampleHost(seed, DataDir);
		Run("wait 5");
	}

	/// <summary>Runs the commands and returns what they showed, one after another.</summary>
	public string Run(params string[] lines)
	{
		StringBuilder shown = new StringBuilder();
		foreach (string line in lines) {
			shown.AppendLine(Host.Execute(line));
		}
		return shown.ToString();
	}

	public void Dispose()
	{
		UnityEngine.Engine.Reset();
		UnityEngine.Purchasing.StandardPurchasingModule.AllowPurchasesForTests = false;
		Console.SetOut(oldOut);
		if (Directory.Exists(DataDir)) {
			Directory.Delete(DataDir, true);
		}
	}
}
