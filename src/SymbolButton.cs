/*
 * Marks whether this symbol's toggle must be on for Lever.LeverPulled to win.
 */
using UnityEngine;
using UnityEngine.UI;

public class SymbolButton : MonoBehaviour 
{
	public bool shouldBePressed;
}
