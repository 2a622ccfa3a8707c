/*
 * Hides its panel on click. Only when gameStart is set does it start the Timer countdown and the
 * static.
 */
using UnityEngine;

public class StartButton : MonoBehaviour 
{
	public GameObject panel;
	public bool gameStart;
	public Timer clicky;
	public AudioSource staticNoise;

	public void MyClick()
	{
		panel.SetActive(false);
		if(gameStart)
		{
			clicky.MyStart();
			staticNoise.Play ();
		}
	}
}
