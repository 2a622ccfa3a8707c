/*
 * Loads the scene named "riddle radio" when MyClick is called.
 */
using UnityEngine;

public class Play : MonoBehaviour 
{
	public void MyClick()
	{
		Application.LoadLevel ("riddle radio");
	}
}
