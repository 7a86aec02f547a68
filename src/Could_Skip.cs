/*
 * While a character is in the trigger, pressing E sends its NavMeshAgent toward t_End and stops
 * the agent one second later, so it moves only as far as it gets in that second.
 */
using UnityEngine;

public class Could_Skip : MonoBehaviour {

	public Transform t_Start;
	public Transform t_End;

	private bool inCharacer;
	private GameObject Character;

	private Stage_Maneger _stage_maneger;

	void Start () {
		_stage_maneger = GameObject.FindGameObjectWithTag ("StageManeger").GetComponent<Stage_Maneger> ();
	}


	void Update () {
		if (inCharacer) {
			if (Input.GetKeyDown (KeyCode.E)) {
				Character.GetComponent<UnityEngine.AI.NavMeshAgent> ().SetDestination (t_End.position);
				Invoke ("End",1f);
			}
		}
	}

	private void End(){
		Character.GetComponent<UnityEngine.AI.NavMeshAgent> ().Stop ();
	}

	public void OnTriggerEnter (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			inCharacer=true;
			// The reference is kept after exit; only inCharacer gates the E key.
			Character = other.gameObject;
		}
	}
	public void OnTriggerExit (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			inCharacer=false;
		}
	}
}
