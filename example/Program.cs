using System;
using System.IO;

/// <summary>
/// dotnet run --project example -- [--seed N] [--data DIR]: runs the game on the commands read
/// from standard input, one a line, until `quit` or the end of the input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int seed = Environment.TickCount;
		string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MazeGame");
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--seed" && i + 1 < args.Length) {
				seed = int.Parse(args[++i]);
			} else if (args[i] == "--data" && i + 1 < args.Length) {
				dataDir = args[++i];
			} else {
				Console.Error.WriteLine("usage: dotnet run --project example -- [--seed N] [--data DIR]");
				return 2;
			}
		}

		ExampleHost host = new ExampleHost(seed, dataDir);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = host.Execute(line);
			if (output.Length > 0) {
				Console.Out.WriteLine(output);
			}
			if (line.Trim() == "quit") {
				break;
			}
		}
		return 0;
	}
}
