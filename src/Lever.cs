/*
 * Checks the player's symbol toggles against the expected answer when the lever is pulled, then
 * ends the round by winning or by handing off to Timer.Lose.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Lever : MonoBehaviour 
{
	public GameObject symbolButtonsHolder;
	public GameObject losePanel;
	public GameObject winPanel;
	public GameObject loseReactor;
	public GameObject winReactor;
	public Timer clicky;

	private List<Toggle> toggles;

	public AudioSource powerDown;
	public AudioSource gameMusic;

	// Use this for initialization
	void Start () 
	{
		// Each child of the holder is expected to carry a Toggle and a SymbolButton, since
		// LeverPulled reads both from the same object.
		toggles = new List<Toggle> ();
		//fill symbol list
		for (int i = 0; i < symbolButtonsHolder.transform.childCount; i++) 
		{
			toggles.Add(symbolButtonsHolder.transform.GetChild(i).GetComponent<Toggle>());

			Debug.Log(toggles[i]);
		}
	}

	/// <summary>
	/// A single toggle whose state differs from its shouldBePressed flag loses. With no children
	/// the loop is skipped and the round is won.
	/// </summary>
	public void LeverPulled()
	{
		//check symbol list
		for (int i = 0; i < toggles.Count; i++) 
		{
			if(toggles[i].isOn != toggles[i].GetComponent<SymbolButton>().shouldBePressed)
			{
				clicky.Lose();
				return;
			}
		}
		Win ();
	}

	public void Win()
	{
		winPanel.SetActive (true);
		winReactor.SetActive(true);
		gameMusic.Stop ();
		powerDown.Play ();
		// Stops the countdown coroutine that Timer.MyStart stored, so the clock and its time-out
		// loss halt.
		clicky.StopCoroutine (clicky.countdown);
		for (int i = 0; i < clicky.sounds.Count; i++) 
		{
			clicky.sounds [i].Stop ();
			clicky.staticNoise.Stop();
		}
	}
		
}
