/*
 * Plays the credit animation, shows Skip after 5 seconds and loads Title after 95 seconds or when
 * Escape is released. Before loading, it destroys the object of the AudioSource found at Start, if
 * there is one.
 */
using UnityEngine;

public class Credit : MonoBehaviour {

	public Animation _ani;

	public GameObject Audio;

	public GameObject Skip;
	void Start () {
		_ani.PlayQueued ("Credit");
		Invoke ("Show_Skip", 5f);
		Invoke ("Load_Title", 95f);
		try{
			Audio = FindObjectOfType<AudioSource>().gameObject;
		}catch(System.NullReferenceException){
			Debug.Log("Error");
		}
	}

	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			Load_Title();
		}
	}

	private void Show_Skip(){
		Skip.SetActive (true);
	}

	private void Load_Title(){
		if(Audio!=null){
			Destroy(Audio);
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Title");
	}
}
