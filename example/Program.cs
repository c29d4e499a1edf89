// The start: plays the engine's part. It makes the scene's root object "Game" holding LoopHandler
// and AudioManager, and the tip panels, loads it through the stand-in engine, steps frames of
// 1/30 s and reads the player's commands, one a line, from standard input or from the file named
// as its argument.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	static int Main(string[] args)
	{
		string script = null;
		Host.PrefsFile = "PlayerPrefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) Host.PrefsFile = args[++i];
			else script = args[i];
		}
		TextReader input = script != null ? File.OpenText(script) : Console.In;

		LoadScene();

		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			bool more = Run(words);
			Host.Print("screen " + MainState() + " coins " + LoopHandler.availableCoins + " score " + ScoreHandler.currentScore);
			if (!more) break;
		}
		Host.ApplicationQuit();
		return 0;
	}

	// The scene: the root "Game" holding LoopHandler and AudioManager, and for the how-to manager one
	// blank tip panel for each tip, hidden until the tip is shown.
	public static LoopHandler LoadScene()
	{
		LoopHandler loop = null;
		Host.Load(() =>
		{
			GameObject game = Host.NewObject("Game");
			loop = Host.AddComponent<LoopHandler>(game);
			Host.AddComponent<AudioManager>(game);
			Transform[] panels = new Transform[LoopHandler.HOW_TO_COUNT];
			for (int i = 0; i < panels.Length; i++)
			{
				panels[i] = Host.NewPlaceholder("howToTransformList[" + i + "]").transform;
				panels[i].gameObject.SetActive(false);
			}
			loop.howToManagerScript.howToTransformList = panels;
		});
		return loop;
	}

	// Runs one command; false when it ends the run.
	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				Frames(Seconds(w, 1));
				break;
			case "tap":
			case "hold":
				GameObject target = w.Length > 1 ? Host.FindObject(w[1]) : null;
				if (target == null || !Host.OnScreen(target))
				{
					Host.Print((w.Length > 1 ? w[1] : "") + " is not on screen");
					break;
				}
				Host.TouchDown(target);
				Frames(w[0] == "hold" ? Seconds(w, 2) : Host.Step30);
				Host.TouchUp();
				Frames(Host.Step30);
				break;
			case "drag":
				Host.TouchDown(new Vector2(Screen.width / 2f, Screen.height / 2f));
				Frames(Host.Step30);
				Host.TouchMove(new Vector2(Number(w, 1), Number(w, 2)));
				Frames(Host.Step30);
				Host.TouchUp();
				Frames(Host.Step30);
				break;
			case "key":
				KeyCode key;
				if (w.Length > 1 && Enum.TryParse(w[1], out key)) Host.PressKey(key);
				else Host.Print("no key " + (w.Length > 1 ? w[1] : ""));
				Frames(Host.Step30);
				break;
			case "alert":
				if (w.Length < 2 || !Prime31.EtceteraAndroid.pressAlertButton(string.Join(" ", w, 1, w.Length - 1)))
					Host.Print("no open alert has that button");
				Frames(Host.Step30);
				break;
			case "background":
				Host.ApplicationPause(true);
				Frames(Host.Step30);
				Host.ApplicationPause(false);
				Frames(Host.Step30);
				break;
			case "quit":
				return false;
			default:
				Host.Print("unknown command " + w[0]);
				break;
		}
		return true;
	}

	static float Number(string[] w, int i)
	{
		float f;
		return i < w.Length && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
	}

	static float Seconds(string[] w, int i) { return Math.Max(Number(w, i), Host.Step30); }

	static void Frames(float seconds)
	{
		for (int n = (int)Math.Round(seconds / Host.Step30); n > 0 && !Host.QuitRequested; n--) Host.Step();
	}

	// The main state by the name of LoopHandler's constant.
	static string MainState()
	{
		foreach (string name in new[] { "SPLASH_STATE", "MAIN_STATE", "CREDITS_STATE", "STAGE_STATE", "SHOP_ITEMS_STATE", "SHOP_COINS_STATE", "PLAY_STATE", "PAUSE_STATE", "GAMEOVER_STATE", "MISSIONS_STATE" })
			if ((int)typeof(LoopHandler).GetField(name).GetValue(null) == LoopHandler.loopMainState) return name;
		return LoopHandler.loopMainState.ToString();
	}
}
