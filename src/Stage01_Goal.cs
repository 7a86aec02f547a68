/*
 * When a collider carrying a Character enters this trigger, Stage02 is loaded directly and the
 * stage manager's UI starts its loading display.
 */
using UnityEngine;
using System.Collections;

public class Stage01_Goal : MonoBehaviour {

	public Stage_Maneger _stage_maneger;

	// Use this for initialization
	void Start () {
		
	}

	bool Load_Ok;

	IEnumerator Load_Stage02() {
		AsyncOperation async = Application.LoadLevelAsync ("Stage02");
		async.allowSceneActivation = false;
		// While activation is held, progress halts at 0.9, so this loop waits only for the load
		// itself.
		while(async.progress < 0.9f){
			print (async.progress);
			yield return new WaitForEndOfFrame ();
		}
		print ("Scene Loaded");
		
		while (!Load_Ok) {
			yield return new WaitForEndOfFrame();
		}
		async.allowSceneActivation = true;
	}

	public void OnTriggerEnter(Collider other){
		if (other.gameObject.GetComponent<Character>()) {
			LoadStage02();
		}
	}

	public void LoadStage02(){
		Application.LoadLevel("Stage02");
		_stage_maneger._ui_maneger.Start_Loading();
	}
}
