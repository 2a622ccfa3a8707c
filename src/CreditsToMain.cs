/*
 * MyClick shows the main object and hides credits, undoing the swap Credits makes.
 */
using UnityEngine;

public class CreditsToMain : MonoBehaviour 
{
	public GameObject main;
	public GameObject credits;
	
	public void MyClick () 
	{
		main.SetActive (true);
		credits.SetActive (false);
	}
}
