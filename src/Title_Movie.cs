/*
 * Movie_Play queues the main camera animation, enables a second camera and starts Movie. Movie
 * swaps to the battle music, plays the opening movie and, 13 seconds later, has this object's
 * Title_UI load Stage00.
 */
using UnityEngine;
using System.Collections;

public class Title_Movie : MonoBehaviour {

	public GameObject MainCamera;
	public GameObject Camera;

	public Animation _animation;

	public AudioSource _title;
	public AudioSource _openbattle;

	// Use this for initialization
	void Start () {
	
	}

	public void Movie_Play(){
		MainCamera.GetComponent<Animation> ().PlayQueued ("TitletoOpeningGame");
		Camera.SetActive (true);

		StartCoroutine ("Movie");
	}

	public IEnumerator Movie() {
		_title.Stop ();
		_openbattle.Play ();

		_animation.PlayQueued ("OpeningMovie");

		yield return new WaitForSeconds (13f);

		GetComponent<Title_UI> ().Stage00_Load ();
	}
}
