// The engine's part: builds each scene as the editor wires it and turns typed lines into clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// The scene's commands: clicks, and those that take a number
	static readonly Dictionary<string, Action> clicks = new ();
	/// <summary>
	/// Each entry gets the parsed number and returns false to reject it, and Do passes that result
	/// back, as the toggle command does for a number that is not a symbol's position.
	/// </summary>
	static readonly Dictionary<string, Func<float, bool>> holds = new ();

	public static void Main ()
	{
		Open ();
		string line;
		// The loop ends at end of input or once a Quit call has set Engine.quit; any line Do
		// rejects only reprints the current scene's command list.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			if (!Do (line))
				Console.WriteLine ("commands: " + string.Join (", ", clicks.Keys) + ", " + string.Join (" N, ", holds.Keys) + " N");
	}

	public static void Open ()
	{
		// The hook is set before loading because LoadLevel calls sceneLoaded at once, so this
		// order is what builds the main menu's commands.
		Engine.sceneLoaded = Build;
		Application.LoadLevel ("main menu");
	}

	// Runs one typed line; false when it names nothing in this scene or has a bad number
	public static bool Do (string line)
	{
		// Runs of spaces collapse, so "up   2" still gives two words; other whitespace such as
		// tabs is not a separator.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Example: "up 2" finds holds["up"] and parses 2, so the knob is held for 2 seconds, which
		// is 120 frames; "up -1", "up NaN" and "up 2 3" all return false.
		if (words.Length == 1 && clicks.TryGetValue (words[0], out Action click))
			click ();
		else if (words.Length == 2 && holds.TryGetValue (words[0], out Func<float, bool> hold)
			&& float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float n) && float.IsFinite (n) && n >= 0)
			return hold (n);
		else
			return false;
		// A click is reported as done even when it loads another scene, which also replaces the
		// tables mid-call.
		return true;
	}

	static void Build (string scene)
	{
		// Clearing drops commands bound to the objects of the scene that was just unloaded; "wait"
		// is then added back, so it exists in every scene.
		clicks.Clear ();
		holds.Clear ();
		holds["wait"] = s => { Engine.Run (s); return true; };
		if (scene == "main menu")
		{
			GameObject main = new GameObject ("main panel");
			// The credits panel starts hidden, so only "credits" makes it appear.
			GameObject credits = new GameObject ("credits panel", false);
			clicks["play"] = main.AddComponent<Play> ().MyClick;
			Credits show = main.AddComponent<Credits> ();
			show.credits = credits;
			show.main = main;
			clicks["credits"] = show.MyClick;
			CreditsToMain back = credits.AddComponent<CreditsToMain> ();
			back.main = main;
			back.credits = credits;
			clicks["back"] = back.MyClick;
			clicks["quit"] = main.AddComponent<Quit> ().Exit;
		}
		else
			BuildGame ();
		// One frame runs Start on the new scripts before the next typed line is handled.
		Engine.Frame ();
	}

	static void BuildGame ()
	{
		GameObject station = new GameObject ("station");
		station.AddComponent<Text> ();
		StationDisplay display = station.AddComponent<StationDisplay> ();
		display.stationNumber = 950;
		display.UpdateDisplay ();
		// Each pass builds one knob, and each closure captures its own knob, so "up" and "down"
		// never share one.
		foreach (bool up in new[] { true, false })
		{
			RadioButton knob = new GameObject (up ? "up knob" : "down knob").AddComponent<RadioButton> ();
			knob.display = display;
			knob.goesUp = up;
			knob.bleep = Sound ("bleep");
			// The knob is turned, frames run for s seconds, then it is released; with s = 0 it is
			// turned and released with no frame between.
			holds[up ? "up" : "down"] = s => { knob.TurnKnob (); Engine.Run (s); knob.ReleaseKnob (); return true; };
		}

		GameObject countdown = new GameObject ("countdown");
		countdown.AddComponent<Text> ();
		Timer timer = countdown.AddComponent<Timer> ();
		timer.display = display;
		timer.sounds = new List<AudioSource> ();
		// The five broadcasts land at indexes 0 to 4, named "broadcast 1" to "broadcast 5".
		for (int i = 1; i <= 5; i++)
			timer.sounds.Add (Sound ("broadcast " + i));
		timer.staticNoise = Sound ("static");
		timer.alarm = Sound ("alarm");
		timer.powerDown = Sound ("power down");
		timer.gameMusic = Sound ("music");
		timer.gameMusic.Play ();
		timer.losePanel = new GameObject ("lose panel", false);
		timer.loseReactor = new GameObject ("lose reactor", false);

		StartButton intro = new GameObject ("intro panel").AddComponent<StartButton> ();
		intro.panel = intro.gameObject;
		clicks["next"] = intro.MyClick;
		StartButton start = new GameObject ("start panel").AddComponent<StartButton> ();
		start.panel = start.gameObject;
		start.gameStart = true;
		start.clicky = timer;
		start.staticNoise = timer.staticNoise;
		clicks["start"] = start.MyClick;

		Lever lever = new GameObject ("lever").AddComponent<Lever> ();
		lever.symbolButtonsHolder = new GameObject ("symbols");
		Transform holder = lever.symbolButtonsHolder.transform;
		for (int i = 1; i <= 5; i++)
		{
			GameObject symbol = new GameObject ("symbol " + i);
			symbol.transform.SetParent (holder);
			symbol.AddComponent<Toggle> ();
			// Only symbols 2 and 3 are expected on, and every toggle starts off.
			symbol.AddComponent<SymbolButton> ().shouldBePressed = i == 2 || i == 3;
		}
		holds["toggle"] = n =>
		{
			// Only whole numbers from 1 to the symbol count are accepted: with five symbols,
			// "toggle 2.5" and "toggle 6" return false, and "toggle 2" flips child index 1.
			if (n != (int) n || n < 1 || n > holder.childCount)
				return false;
			Toggle toggle = holder.GetChild ((int) n - 1).GetComponent<Toggle> ();
			toggle.isOn = !toggle.isOn;
			return true;
		};
		lever.winPanel = new GameObject ("win panel", false);
		lever.winReactor = new GameObject ("win reactor", false);
		// The lever reuses the timer's lose objects and sounds, so a wrong pull and the countdown
		// running out act on the same panel, reactor and music.
		lever.losePanel = timer.losePanel;
		lever.loseReactor = timer.loseReactor;
		lever.clicky = timer;
		lever.powerDown = timer.powerDown;
		lever.gameMusic = timer.gameMusic;
		clicks["lever"] = lever.LeverPulled;
		clicks["menu"] = new GameObject ("menu button").AddComponent<BackToMenu> ().MyClick;
	}

	static AudioSource Sound (string name)
	{
		// Each sound gets its own named object, so the stub's printed lines tell the sounds apart.
		return new GameObject (name).AddComponent<AudioSource> ();
	}
}
