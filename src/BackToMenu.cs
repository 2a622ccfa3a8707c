/*
 * Loads the scene named "main menu" when MyClick is called.
 */
using UnityEngine;

public class BackToMenu : MonoBehaviour 
{
	public void MyClick()
	{
		Application.LoadLevel ("main menu");
	}
}
