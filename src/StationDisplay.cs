/*
 * Shows the station number with a point before its last digit.
 */
using UnityEngine;
using UnityEngine.UI;

public class StationDisplay : MonoBehaviour 
{
	public int stationNumber;

	public void UpdateDisplay()
	{
		string s = stationNumber.ToString ();
		// Example: 1253 becomes "125.3" and 945 becomes "94.5".
		GetComponent<Text> ().text = s.Substring (0, s.Length - 1) + "." + s.Substring (s.Length - 1, 1);
	}
}
