/*
 * Hides and locks the cursor, places the character at the stage start point and remembers the
 * scene name. ReStart resets the UI and the stage, then reloads that scene on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game_Maneger : MonoBehaviour {
	public string StageName;
	public GameObject Character;
	public Text Sun_Text;
	public UI_Maneger _ui_maneger;
	public Stage_Maneger _stage_maneger;

	// Use this for initialization
	void Awake ( ) {
		// This is done in Awake so the cursor is hidden before any Start runs.
		Cursor.visible = false;
		Screen.lockCursor = true;
	}
	void Start () {
		_stage_maneger = GameObject.FindGameObjectWithTag("StageManeger").GetComponent<Stage_Maneger>();
		Character.transform.position = _stage_maneger.Point_Start.transform.position;
		StageName = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Reset () {
		_ui_maneger.Reset();
		_stage_maneger.Reset();
	}

	public void ReStart () {
		Reset();
		SceneManager.LoadScene(StageName, LoadSceneMode.Single);
	}

}
