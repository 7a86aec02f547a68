/*
 * Starts the background music when the scene starts; Update does nothing.
 */
using UnityEngine;

public class Stage01 : MonoBehaviour {

	public AudioSource _bgm;

	private Stage_Maneger _stage_maneger;
	
	void Start () {
		_bgm.Play ();
	}

	
	void Update () {
		
	}
}
