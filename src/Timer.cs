/*
 * Runs the round clock and the radio broadcasts. MyStart begins a one-second coroutine that counts
 * timeElapsed up. Each frame, Update plays broadcasts at fixed seconds, makes each one audible
 * only on its station, balances static and music against them, and calls Lose at END_TIME.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	const int END_TIME = 465;
	private int timeElapsed;
	private int nextBroadcastTime;
	/// <summary>
	/// Needs at least five entries; Update indexes 0 to 4 as the five broadcasts.
	/// </summary>
	public List<AudioSource> sounds;
	public AudioSource staticNoise;
	public AudioSource alarm;
	public AudioSource powerDown;
	public AudioSource gameMusic;
	public StationDisplay display;
	public GameObject losePanel;
	public GameObject loseReactor;
	public bool isBroadcastPlaying;
	private bool lost;
	public Coroutine countdown;

	// Use this for initialization
	void Start () 
	{
		nextBroadcastTime = 15;
	}
	
	// Update is called once per frame
	void Update () 
	{
		int count = 0;
		// Counts silent broadcasts using volumes set in the previous frame, since the station
		// checks run below. For example, 5 sounds with one audible gives 4, which is less than 5,
		// so static drops and music mutes.
		for(int i = 0; i < sounds.Count; i++)
		{
			if(sounds[i].isPlaying == false || sounds[i].volume == 0)
				count++;
		}
		if (count < sounds.Count) 
		{
			staticNoise.volume = .1f;
			gameMusic.volume = 0;
		} 
		else 
		{
			staticNoise.volume = .6f;
			gameMusic.volume = .4f;
		}
		// Display 94.5 matches 945; only a broadcast whose station is tuned gets volume 1.
		if (display.stationNumber != 945)
			sounds [0].volume = 0;
		else
			sounds [0].volume = 1;
		if (display.stationNumber != 1035)
			sounds [1].volume = 0;
		else
			sounds [1].volume = 1;
		if (display.stationNumber != 1253)
			sounds [2].volume = 0;
		else
			sounds [2].volume = 1;
		if (display.stationNumber != 1249)
			sounds [3].volume = 0;
		else
			sounds [3].volume = 1;
		if (display.stationNumber != 876)
			sounds [4].volume = 0;
		else
			sounds [4].volume = 1;
		// Checks each second once, so a broadcast starts once and stays stopped if the countdown
		// stops during its second.
		if (timeElapsed == nextBroadcastTime)
		{
			nextBroadcastTime = timeElapsed + 1;
			if (timeElapsed == 15)
				sounds [0].Play ();
			if (timeElapsed == 80)
				sounds [1].Play ();
			if (timeElapsed == 165)
				sounds [2].Play ();
			if (timeElapsed == 260)
				sounds [3].Play ();
			if (timeElapsed == 335)
				sounds [4].Play ();
		}
		// timeElapsed stays at 465 after the countdown stops, so Lose is called every frame from
		// then on.
		if (timeElapsed == END_TIME) 
		{
			Lose();
		}
	}

	public void MyStart()
	{
		timeElapsed = 0;
		nextBroadcastTime = 15;
		// The handle is kept so Lose and Lever.Win can stop this coroutine.
		countdown = StartCoroutine (MyUpdate ());
	}
		

	public void Lose()
	{
		// This guard makes those repeated calls do nothing after the first.
		if(lost)
			return;
		losePanel.SetActive(true);
		loseReactor.SetActive(true);
		gameMusic.Stop ();
		alarm.Play ();
		StopCoroutine (countdown);
		for (int i = 0; i < sounds.Count; i++) 
		{
			sounds [i].Stop ();
			staticNoise.Stop();
		}
		lost = true;
	}

	IEnumerator MyUpdate()
	{
		while (true) 
		{
			if(END_TIME - timeElapsed < 0)
			{
				GetComponent<Text>().text = "TIME LEFT: 0";
				yield break;
			}
			// Shows the remaining seconds before waiting. The count rises only after each full
			// second.
			GetComponent<Text>().text = "TIME LEFT: " + (END_TIME - timeElapsed);
			yield return new WaitForSeconds(1);
			timeElapsed += 1;
		}
	}
}
