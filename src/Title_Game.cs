/*
 * Entering this trigger with a Title_Character hides the start guide, queues the opening animation
 * and, 5.1 seconds later, calls the title UI's GameStart.
 */
using UnityEngine;

public class Title_Game : MonoBehaviour {

	public GameObject g_StartGame_Guide;
	public Title_UI _title_ui;

	public Animation _anima;

	public void OnTriggerEnter(Collider other){
		if (other.gameObject.GetComponent<Title_Character>()) {
			g_StartGame_Guide.SetActive(false);
			_anima.PlayQueued("OpeningGame");
			Invoke("Movie", 5.1f);
		}
	}

	void Movie(){
		_title_ui.GameStart ();
	}
}
