using System;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. Registers every scene, loads `init`, then takes one
/// command a line from standard input until `quit` or its end.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Market market = Market.GooglePlay;
		int i = Array.IndexOf(args, "--market");
		if (i >= 0 && (i + 1 >= args.Length || !Enum.TryParse(args[i + 1], out market)))
		{
			Console.Error.WriteLine("usage: dotnet run --project play [-- --market GooglePlay|Amazon|AppStore]");
			return 2;
		}
		Engine.Print("market: " + market + "\n" + Commands.Help);
		Commands.Start(market);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Engine.Print("> " + line);
			if (!Commands.Run(line)) break;
		}
		return 0;
	}
}
