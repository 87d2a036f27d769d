using System;
using System.IO;

// The start: dotnet run --project host -- [save folder]; then one command a line (see README.md).
public static class Program
{
	public static void Main(string[] args)
	{
		Scena scena = new Scena(Path.GetFullPath(args.Length > 0 ? args[0] : "save"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			if (line.Trim().Length > 0) scena.Run(line);
		scena.Run("quit");
	}
}
