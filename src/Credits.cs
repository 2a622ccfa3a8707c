/*
 * MyClick swaps panels by showing the credits object and hiding the main one.
 */
using UnityEngine;

public class Credits : MonoBehaviour 
{
	public GameObject credits;
	public GameObject main;

	public void MyClick()
	{
		credits.SetActive (true);
		main.SetActive (false);
	}
}
