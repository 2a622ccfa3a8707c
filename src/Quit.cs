/*
 * Exit closes the running application when called.
 */
using UnityEngine;

public class Quit : MonoBehaviour 
{
	public void Exit()
	{
		Application.Quit ();
	}
}
