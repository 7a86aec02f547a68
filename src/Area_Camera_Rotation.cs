using UnityEngine;

public class Area_Camera_Rotation : MonoBehaviour {

	public float angle;

	private float c_angle;

	private Character _character;

	/// <summary>
	/// After 0.3 seconds the current camera yaw is saved and this area's angle is applied.
	/// </summary>
	public void OnTriggerEnter (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			_character = other.gameObject.GetComponent<Character> ();
			Invoke("In",0.3f);
		}

	}
	/// <summary>
	/// After 0.2 seconds the yaw saved on entry is restored; leaving before it was applied cancels it instead.
	/// </summary>
	public void OnTriggerExit (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			if (IsInvoking("In")) {
				CancelInvoke("In");
			} else {
				Invoke("Out",0.2f);
			}
		}
	}

	private void In(){

		c_angle = _character.Get_Camera_Y ();

		_character.Camera_Y_Rotation(angle);
	}

	private void Out(){
		_character.Camera_Y_Rotation (c_angle);
	}

}
