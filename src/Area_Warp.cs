/*
 * Lets a character standing in this trigger warp to End by pressing E. The warp-in effect spawns
 * at Start and the sound plays, then 0.8 seconds later In warps the character's NavMeshAgent to
 * End and spawns the warp-out effect. isWarp ignores further presses until In has run, and
 * entering or leaving the trigger shows or hides the warp guide.
 */
using UnityEngine;

public class Area_Warp : MonoBehaviour {

	public Transform Start;
	public Transform End;

	public GameObject Effect_WarpIn;
	public GameObject Effect_WarpOut;

	private GameObject _character;

	public AudioSource Warp;

	private bool isWarp;

	public void OnTriggerStay (Collider other){
		if (!isWarp) {
			if (other.gameObject.GetComponent<Character> ()) {
				if (Input.GetKeyDown (KeyCode.E)) {
					
					if (other.gameObject.GetComponent<Character> ()) {
						Instantiate(Effect_WarpIn,Start.position,Quaternion.identity);
						isWarp = true;
						_character = other.gameObject;
						Warp.Play ();
						Invoke ("In", 0.8f);
					}
				}
			}
		}
		
	}

	public void OnTriggerEnter (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			GameObject.FindGameObjectWithTag("GameManeger").GetComponent<UI_Maneger>().Guide_Warp.SetActive(true);
		}
	}
	public void OnTriggerExit (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			GameObject.FindGameObjectWithTag("GameManeger").GetComponent<UI_Maneger>().Guide_Warp.SetActive(false);
		}
	}

	private void In(){
		// NavMeshAgent.Warp places the agent directly at End instead of pathing there.
		_character.GetComponent<UnityEngine.AI.NavMeshAgent> ().Warp (End.position);
		Instantiate(Effect_WarpOut,End.position,Quaternion.identity);
		isWarp = false;
	}
}
