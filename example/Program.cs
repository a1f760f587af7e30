/*
 * Starts the host: dotnet run --project example -- [SCENE] (default Escena0), then reads
 * commands from standard input until quit or the end of the input.
 */
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host();
		host.Start(args.Length > 0 ? args[0] : "Escena0");
		string line;
		while ((line = Console.ReadLine()) != null && host.Execute(line))
		{
		}
	}
}
