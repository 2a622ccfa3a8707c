/*
 * Holds a single public played flag on its object.
 */
using UnityEngine;

public class MySound : MonoBehaviour 
{
	public bool played;	
}
