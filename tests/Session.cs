/*
 * A player's session for the tests: the host started in a fresh folder (an empty PlayerPrefs file,
 * no Patterns/), what it prints collected, commands typed one a line. The engine is one shared
 * player, so the tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session : IDisposable
{
	readonly string previousFolder = Directory.GetCurrentDirectory();
	readonly TextWriter previousOut = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "session-" + Guid.NewGuid().ToString("N"));
	public readonly Host Host = new Host();

	public Session(string scene)
	{
		Directory.CreateDirectory(Folder);
		Directory.SetCurrentDirectory(Folder);
		Console.SetOut(output);
		Start(scene);
	}

	/// <summary>Starts the host again in the same folder, as a second run of the program would.</summary>
	public string Start(string scene)
	{
		int from = output.GetStringBuilder().Length;
		Host.Start(scene);
		return output.ToString().Substring(from);
	}

	/// <summary>Runs the commands and gives back what they printed.</summary>
	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
		{
			Host.Execute(command);
		}
		return output.ToString().Substring(from);
	}

	public string Output
	{
		get { return output.ToString(); }
	}

	public void Dispose()
	{
		Console.SetOut(previousOut);
		Directory.SetCurrentDirectory(previousFolder);
		Directory.Delete(Folder, true);
	}
}
