using System;
using System.IO;

public static class Program {
	// dotnet run --project example -- example/tavern.json map node:1 close raid
	public static void Main(string[] args) {
		Tavern tavern = Tavern.Load(File.ReadAllText(args[0]));
		Console.WriteLine("== start");
		Console.WriteLine(tavern.Screen());
		for (int i = 1; i < args.Length; i++) {
			tavern.Perform(args[i]);
			Console.WriteLine("== " + args[i]);
			Console.WriteLine(tavern.Screen());
		}
	}
}
