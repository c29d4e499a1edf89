using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as a player does: the example program with a command script and a fresh prefs
// file; gives back what it printed and the prefs it saved.
public sealed class Run
{
	public readonly string Output;
	public readonly Dictionary<string, int> Prefs = new Dictionary<string, int>();
	public readonly string PrefsFile;

	public Run(string commands, string prefsFile = null)
	{
		PrefsFile = prefsFile ?? Path.GetTempFileName();
		if (prefsFile == null) File.Delete(PrefsFile);
		string script = Path.GetTempFileName();
		File.WriteAllText(script, commands.Replace("; ", "\n") + "\n");
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.ArgumentList.Add(script);
		start.ArgumentList.Add("--prefs");
		start.ArgumentList.Add(PrefsFile);
		using (Process p = Process.Start(start))
		{
			p.ErrorDataReceived += (s, e) => { };
			p.BeginErrorReadLine();
			Output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
		}
		File.Delete(script);
		if (File.Exists(PrefsFile))
			foreach (string line in File.ReadAllLines(PrefsFile))
			{
				int eq = line.LastIndexOf('=');
				Prefs[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
			}
		Assert.DoesNotContain("exception ", Output);
	}

	public int Pref(string key) { return Prefs.TryGetValue(key, out int v) ? v : -99; }

	// The last "screen ..." line.
	public string Screen
	{
		get
		{
			string last = null;
			foreach (string line in Output.Split('\n'))
				if (line.StartsWith("screen ")) last = line.Trim();
			return last;
		}
	}

	public void Has(string line) { Assert.Contains(line, Output); }

	// Lines after the first that contains marker.
	public string After(string marker)
	{
		int i = Output.IndexOf(marker, StringComparison.Ordinal);
		Assert.True(i >= 0, "no line with " + marker);
		return Output.Substring(i + marker.Length);
	}
}

// A scene built in the test process through the stand-in engine; what the scripts set in their
// static fields is reset by each test that sets it.
public abstract class InProcess : IDisposable
{
	protected readonly StringWriter printed = new StringWriter();

	protected InProcess()
	{
		Host.Reset();
		Host.PrefsFile = null;
		Host.Out = printed;
	}

	// Loads the objects that build makes, beside the scene's AudioManager, as the engine loads a
	// scene: their serialized fields get blank placeholders.
	protected static void Load(System.Action build)
	{
		Host.Load(() =>
		{
			Add<AudioManager>("Game");
			build();
		});
	}

	protected static T Add<T>(string name) where T : Component
	{
		return Host.AddComponent<T>(Host.NewPlaceholder(name));
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Host.Step();
	}

	public virtual void Dispose()
	{
		Host.Reset();
		Host.Out = Console.Out;
	}
}
