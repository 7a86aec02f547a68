/*
 * Controls a cloud's shadows. On start it enables the one shadow object that matches the
 * Sun_Maneger angle. While a CameraPoint stays inside its trigger, the mesh renders shadows only,
 * and it returns to normal casting when the CameraPoint leaves.
 */
using UnityEngine;

public class Stage02_Colud : MonoBehaviour {

	public float alpha;
	float o_alpha;

	public Animation _animation;
	public GameObject Shadow_55;
	public GameObject Shadow_90;
	public GameObject Shadow_125;
	
	// Use this for initialization
	void Start () {
		Shadow_Switch (FindObjectOfType<Sun_Maneger> ().Sun_Angle);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Uses an exact float match, so an angle other than 55, 90 or 125 changes no object.
	/// </summary>
	public void Shadow_Switch(float f){
		if (f == 55) {
			Shadow_55.SetActive(true);
			Shadow_90.SetActive(false);
			Shadow_125.SetActive(false);
		}
		
		if (f == 90) {
			Shadow_55.SetActive(false);
			Shadow_90.SetActive(true);
			Shadow_125.SetActive(false);
		}
		
		if (f == 125) {
			Shadow_55.SetActive(false);
			Shadow_90.SetActive(false);
			Shadow_125.SetActive(true);
		}
		
	}

	public void OnTriggerStay(Collider other){
		if (other.gameObject.GetComponent<CameraPoint> ()) {
			GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
		}
	}
	
	public void OnTriggerExit(Collider other){
		if (other.gameObject.GetComponent<CameraPoint> ()) {
			GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
	}
}
