/*
 * When a Character enters, hides the HUD and the character, swaps the pickup wand for the event
 * wand and queues Wand_Get. The Message coroutine waits 8.5 seconds, then enables depth of field
 * and shows the message. It polls each frame until Return is released, then plays SE, hides the
 * message, shows the loading screen and loads Stage01.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class Stage00_Goal : MonoBehaviour {

	public Stage_Maneger _stage_maneger;

	public GameObject Goal_Wand;

	public GameObject Event_Camera;

	public GameObject Event_Wand;

	public GameObject Message_WandGet;

	private UI_Maneger _ui_maneger;

	public AudioSource SE;

	void Start () {
		_ui_maneger = FindObjectOfType<UI_Maneger> ();
	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.GetComponent<Character> ()) {

			_ui_maneger.Hide_GUI(false);
			Event_Wand.SetActive(true);
			Goal_Wand.SetActive(false);

			_stage_maneger._game_maneger.Character.SetActive(false);

			Event_Wand.GetComponent<Animation>().PlayQueued("Wand_Get");

			StartCoroutine("Message");

		}
	}

	public IEnumerator Message(){
		yield return new WaitForSeconds (8.5f);
		
		Event_Camera.GetComponent<DepthOfFieldDeprecated>().enabled=true;
		Message_WandGet.SetActive (true);
		while (true) {
			
			if (Input.GetKeyUp (KeyCode.Return)) {
				SE.Play ();
				Message_WandGet.SetActive (false);
				LoadStage01 ();
				break;
			}
			
			yield return null;
		}
	}

	public void LoadStage01(){
		_ui_maneger.Start_Loading ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Stage01");
	}
}
