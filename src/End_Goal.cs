/*
 * Queues Ending_Start at load and keeps bgm alive across scene loads. The first End_Character to
 * enter queues Ending and loads Credit 11.5 seconds later.
 */
using UnityEngine;

public class End_Goal : MonoBehaviour {
	public Animation _animation;

	public GameObject bgm;

	public bool isplay;

	void Start () {
		_animation.PlayQueued ("Ending_Start");
		DontDestroyOnLoad (bgm);
	}

	public void OnTriggerEnter (Collider other){
		if (!isplay) {
			if (other.gameObject.GetComponent<End_Character> ()) {
				Debug.Log ("Movie");
				isplay=true;
				_animation.PlayQueued ("Ending");
				Invoke ("Load_Credit",11.5f);
			}
		}
	}

	public void Load_Credit(){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Credit");
	}
}
