/*
 * Drives the game through the same typed commands a player would use and checks what the scripts
 * leave in the stub engine's objects. Each test starts from a freshly loaded main menu, reaches
 * objects through Engine.Find in creation order, and lets time pass with Engine.Run or wait and
 * hold commands. Shared helpers start a game, check the lose state, or set the symbols and pull
 * the lever partway through the first broadcast.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, and xunit runs the tests of one class one at a time
public class GameTests
{
	/// <summary>
	/// Loading the menu clears every object and coroutine from the last test, but it does not reset
	/// Engine.quit or the frame count, which Time.time reads.
	/// </summary>
	public GameTests () => Program.Open ();

	static T One<T> () => Engine.Find<T> ()[0];
	static string Shown (Component c) => c.GetComponent<Text> ().text;

	/// <summary>
	/// This skips the intro's "next"; the tests use "start" directly and still expect a 465-second
	/// countdown.
	/// </summary>
	static Timer StartGame ()
	{
		Program.Do ("play");
		Program.Do ("start");
		return One<Timer> ();
	}

	[Fact]
	public void PlayOpensTheGameAndMenuReturns ()
	{
		Program.Do ("play");
		Assert.NotEqual ("main menu", Engine.scene);
		Assert.Single (Engine.Find<Lever> ());
		Program.Do ("menu");
		Assert.Equal ("main menu", Engine.scene);
		Assert.Single (Engine.Find<Play> ());
	}

	[Fact]
	public void CreditsAndBackSwapThePanels ()
	{
		Credits credits = One<Credits> ();
		Program.Do ("credits");
		Assert.True (credits.credits.activeSelf && !credits.main.activeSelf);
		Program.Do ("back");
		Assert.True (!credits.credits.activeSelf && credits.main.activeSelf);
	}

	[Fact]
	public void QuitEndsTheProgram ()
	{
		Program.Do ("quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void IntroOnlyClosesAndStartBeginsCountdownAndStatic ()
	{
		Program.Do ("play");
		List<StartButton> panels = Engine.Find<StartButton> ();
		Timer timer = One<Timer> ();
		Program.Do ("next");
		// Index 0 is the intro panel and index 1 the start panel, because BuildGame creates them
		// in that order.
		Assert.True (!panels[0].panel.activeSelf && panels[1].panel.activeSelf);
		Assert.Null (Shown (timer));
		Assert.False (timer.staticNoise.isPlaying);
		Program.Do ("start");
		Assert.False (panels[1].panel.activeSelf);
		Assert.Equal ("TIME LEFT: 465", Shown (timer));
		Assert.True (timer.staticNoise.isPlaying);
	}

	[Fact]
	public void KnobsStepFasterTheLongerHeldWithinBounds ()
	{
		Program.Do ("play");
		StationDisplay display = One<StationDisplay> ();
		// Holding down for a minute reaches the lower end, shown as "80.0"; the shown text is the
		// station number over ten, as with 1300 and "130.0" below.
		Program.Do ("down 60");
		Assert.Equal ("80.0", Shown (display));
		foreach ((string hold, int steps) in new[] { ("up 0.5", 2), ("up 2", 15), ("up 3", 30), ("up 6", 140) })
		{
			int before = display.stationNumber;
			Program.Do (hold);
			Assert.Equal (steps, display.stationNumber - before);
		}
		Program.Do ("up 60");
		Assert.Equal ("130.0", Shown (display));
		// A second with no knob held must leave the number and every bleep unchanged.
		Engine.Run (1);
		Assert.Equal (1300, display.stationNumber);
		Assert.DoesNotContain (Engine.Find<RadioButton> (), knob => knob.bleep.isPlaying);
	}

	static void AssertLost (Timer timer)
	{
		Assert.True (timer.losePanel.activeSelf && timer.loseReactor.activeSelf && timer.alarm.isPlaying);
		Assert.False (timer.gameMusic.isPlaying || timer.staticNoise.isPlaying);
		string left = Shown (timer);
		// Two more seconds show that no broadcast plays and the countdown text stays frozen after
		// the loss.
		Engine.Run (2);
		Assert.DoesNotContain (timer.sounds, sound => sound.isPlaying);
		Assert.Equal (left, Shown (timer));
	}

	[Fact]
	public void CountdownShowsEachSecondAndEndsInTheLoseSequence ()
	{
		Timer timer = StartGame ();
		Engine.Run (1);
		Assert.Equal ("TIME LEFT: 464", Shown (timer));
		// The 465 seconds run out here, and only the next tenth of a second brings the loss.
		Engine.Run (464);
		Assert.Equal ("TIME LEFT: 0", Shown (timer));
		Engine.Run (0.1f);
		AssertLost (timer);
	}

	[Fact]
	public void FirstBroadcastStartsAt15AndIsHeardOnlyAt945 ()
	{
		Timer timer = StartGame ();
		// The times 14.9 and 15.1 bracket the first broadcast's start at 15 seconds.
		Engine.Run (14.9f);
		Assert.False (timer.sounds[0].isPlaying);
		Engine.Run (0.2f);
		Assert.True (timer.sounds[0].isPlaying);
		foreach (int station in new[] { 950, 945, 946 })
		{
			// Only 945 makes the broadcast loud and turns static and music down, and the check is
			// repeated after tuning away to 946.
			bool heard = station == 945;
			timer.display.stationNumber = station;
			Engine.Run (0.1f);
			Assert.Equal (heard ? 1 : 0, timer.sounds[0].volume);
			Assert.Equal (heard ? .1f : .6f, timer.staticNoise.volume);
			Assert.Equal (heard ? 0 : .4f, timer.gameMusic.volume);
		}
	}

	static Timer PullLever (bool lastWrong)
	{
		Timer timer = StartGame ();
		// During the first broadcast's second
		Engine.Run (15.5f);
		List<SymbolButton> symbols = Engine.Find<SymbolButton> ();
		foreach (SymbolButton symbol in symbols)
			symbol.GetComponent<Toggle> ().isOn = symbol.shouldBePressed != (lastWrong && symbol == symbols[^1]);
		Program.Do ("lever");
		return timer;
	}

	[Fact]
	public void LeverWinsOnlyWhenEverySymbolIsSetAsExpected ()
	{
		Timer timer = PullLever (false);
		Lever lever = One<Lever> ();
		Assert.True (lever.winPanel.activeSelf && lever.winReactor.activeSelf && timer.powerDown.isPlaying);
		Assert.False (timer.gameMusic.isPlaying || timer.losePanel.activeSelf);
		Engine.Run (2);
		// After a win the countdown stays at the value it had when the lever was pulled.
		Assert.Equal ("TIME LEFT: 450", Shown (timer));
		Assert.DoesNotContain (timer.sounds, sound => sound.isPlaying);

		// Going back to the menu rebuilds the game for the second pull within the same test.
		Program.Do ("menu");
		timer = PullLever (true);
		Assert.False (One<Lever> ().winPanel.activeSelf);
		AssertLost (timer);
	}
}
