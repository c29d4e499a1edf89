using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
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
	readonly List<string> commands = new List<string>();
	// What each command printed, its screen line last.
	readonly List<string> printedBy = new List<string>();

	// Commands are separated by "; ". With before, the game runs inside the test process, in a
	// game of its own (InGame), and before makes the test's own calls into it first.
	public Run(string script, string prefsFile = null, Action<InGame> before = null)
	{
		PrefsFile = prefsFile ?? Path.GetTempFileName();
		if (prefsFile == null) File.Delete(PrefsFile);
		commands.AddRange(script.Split("; "));
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, commands);
		string[] args = { file, "--prefs", PrefsFile };
		if (before != null)
		{
			InGame game = new InGame();
			StringWriter output = new StringWriter();
			game.Static("UnityEngine.Host", "Out", output);
			before(game);
			game.Assembly("Example").EntryPoint.Invoke(null, new object[] { args });
			Output = output.ToString();
			game.Unload();
		}
		else
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
			foreach (string arg in args) start.ArgumentList.Add(arg);
			using (Process p = Process.Start(start))
			{
				p.ErrorDataReceived += (s, e) => { };
				p.BeginErrorReadLine();
				Output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
			}
		}
		File.Delete(file);
		if (File.Exists(PrefsFile))
			foreach (string line in File.ReadAllLines(PrefsFile))
			{
				int eq = line.LastIndexOf('=');
				Prefs[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
			}
		string chunk = "";
		foreach (string line in Output.Split('\n'))
		{
			chunk += line + "\n";
			if (line.StartsWith("screen ")) { printedBy.Add(chunk); chunk = ""; }
		}
		Assert.DoesNotContain("exception ", Output);
	}

	public int Pref(string key) { return Prefs.TryGetValue(key, out int v) ? v : -99; }

	// The screen line after the last command.
	public string Screen { get { return printedBy[printedBy.Count - 1].Trim().Split('\n')[^1]; } }

	// What was printed from the given command (its first use in the script) to the end, or up to
	// the first use of another command after it.
	public string From(string command, string until = null)
	{
		int first = commands.IndexOf(command);
		Assert.True(first >= 0, "no command " + command);
		int last = until == null ? printedBy.Count : commands.IndexOf(until, first + 1);
		return string.Concat(printedBy.GetRange(first, last - first));
	}
}

// The game's assemblies loaded afresh inside the test process, so that the scripts' static state
// starts as in a new run of the app.
public sealed class InGame : AssemblyLoadContext
{
	public InGame() : base(true) { }

	protected override System.Reflection.Assembly Load(AssemblyName name)
	{
		bool game = name.Name == "Game" || name.Name == "Stubs" || name.Name == "Example";
		return game ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
	}

	public System.Reflection.Assembly Assembly(string name) { return LoadFromAssemblyName(new AssemblyName(name)); }

	public Type Type(string name) { return Assembly("Stubs").GetType(name) ?? Assembly("Game").GetType(name); }

	// Calls a static method of the game or the stand-ins.
	public object Call(string type, string method, params object[] args) { return Type(type).GetMethod(method).Invoke(null, args); }

	// Sets a static field.
	public void Static(string type, string field, object value) { Type(type).GetField(field).SetValue(null, value); }
}

// A scene built in the test process through the stand-in engine; what the scripts set in their
// static fields is reset by each test that sets it.
public abstract class InProcess : IDisposable
{
	protected readonly StringWriter printed = new StringWriter();
	// The static fields of the scripts and stand-ins as they were, put back when the test ends.
	readonly List<(FieldInfo field, object value, Array copy)> statics = new List<(FieldInfo, object, Array)>();

	protected InProcess()
	{
		foreach (Type owner in new[] { typeof(LoopHandler), typeof(Host) })
			foreach (Type type in owner.Assembly.GetTypes())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters)
					{
						object value = f.GetValue(null);
						statics.Add((f, value, value is Array a ? (Array)a.Clone() : null));
					}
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

	// The scene as the example loads it.
	protected static LoopHandler LoadGame() { return Program.LoadScene(); }

	protected static void Tap(string name)
	{
		Host.TouchDown(Host.FindObject(name));
		Host.Step();
		Host.TouchUp();
		Host.Step();
	}

	protected static void Wait(float seconds) { Frames((int)Math.Round(seconds * 30)); }

	// From the start: the main menu, the stage select, stage 1's shop, Play.
	protected static void PlayStageOne()
	{
		Wait(5);
		Tap("buttonStartRenderer");
		Wait(1);
		Tap("buttonStagesBlock01Renderer[0]");
		Wait(2);
		Tap("buttonPlayRenderer");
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
		foreach (var (field, value, copy) in statics)
		{
			if (copy != null) Array.Copy(copy, (Array)value, copy.Length);
			field.SetValue(null, value);
		}
	}
}
