/*
 * A Character entering sets the stage Sun_Maneger's isSun and turns on Sun_Light, and leaving
 * clears both. Sun_Maneger calls Sun_Cube_Rotation to set Sun_Cube's Z angle to the sun angle
 * while keeping X and Y.
 */
using UnityEngine;

public class Sun_Controller : MonoBehaviour {

	public Sun_Maneger _sun_maneger;

	public GameObject Sun_Cube;


	public Light Sun_Light;

	void Start () {
		// Overwrites any inspector value with the Sun_Maneger on the StageManeger-tagged object.
		_sun_maneger = GameObject.FindGameObjectWithTag ("StageManeger").GetComponent<Sun_Maneger> ();
	}

	void Update () {
	
	}

	public void OnTriggerEnter (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			_sun_maneger.isSun = true;
			Sun_Light.enabled=true;
		}
	}

	public void OnTriggerExit (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			_sun_maneger.isSun = false;
			Sun_Light.enabled=false;
		}
	}

	public void Sun_Cube_Rotation(float f){
		if (Sun_Cube != null) {
			Sun_Cube.transform.eulerAngles = new Vector3 (Sun_Cube.transform.eulerAngles.x, Sun_Cube.transform.eulerAngles.y, f);
		}
	}
}
