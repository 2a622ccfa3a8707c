/*
 * While the knob is held, steps the shared StationDisplay number up or down by one, speeding up
 * the longer it is held.
 */
using UnityEngine;
using System.Collections;

public class RadioButton : MonoBehaviour 
{
	public StationDisplay display;
	public AudioSource bleep;
	public bool goesUp;
	private float startTime;
	private float seconds;
	private Coroutine change;

	public void TurnKnob()
	{
		// ChangeStation measures hold time from this moment to pick its step delay.
		startTime = Time.time;
		change = StartCoroutine (ChangeStation ());
		bleep.Play ();
	}

	public void ReleaseKnob()
	{
		StopCoroutine (change);
		bleep.Stop ();

	}

	IEnumerator ChangeStation()
	{
		while (true) 
		{
			// Clamps the station to 800–1300. At a bound the number stays put but the display
			// still refreshes.
			if(display.stationNumber < 1300 && goesUp)
			{
				display.stationNumber++;
			}
			if(display.stationNumber > 800 && !goesUp)
			{
				display.stationNumber--;
			}
			display.UpdateDisplay();
			float timeElapsed = Time.time - startTime;
			// Example: after 3 s held, the delay is 0.05 s, so about 20 steps per second.
			if(timeElapsed < .7f)
					seconds = .4f;
			else if(timeElapsed < 2.5f)
				seconds = .1f;
			else if(timeElapsed < 4)
				seconds = .05f;
			else if(timeElapsed < 5)
				seconds = .02f;
			else
				seconds = .01f;
			yield return new WaitForSeconds(seconds);
		}
	}

}
