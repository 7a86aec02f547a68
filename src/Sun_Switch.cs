/*
 * Shows exactly one of the three shadow objects for sun angle 55, 90 or 125; Sun_Maneger calls the
 * matching method on each Sun_Switch when the angle changes.
 */
using UnityEngine;

public class Sun_Switch: MonoBehaviour {

	public GameObject Shadow_55;

	public GameObject Shadow_90;

	public GameObject Shadow_125;

	public void Switch_55(){
			Shadow_55.SetActive (true);
			Shadow_90.SetActive (false);
			Shadow_125.SetActive (false);
	}
	public void Switch_90(){
		Shadow_55.SetActive (false);
		Shadow_90.SetActive (true);
		Shadow_125.SetActive (false);
	}
	public void Switch_125(){
		Shadow_55.SetActive (false);
		Shadow_90.SetActive (false);
		Shadow_125.SetActive (true);
	}
}
