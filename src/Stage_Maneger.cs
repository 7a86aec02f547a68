/*
 * Holds per-stage settings: start point, camera placement, isBattle and a count of killed enemies.
 * It loads the "Base" scene alongside the stage, pushes isBattle to the Character, and shows timed
 * guide panels in Stage00 and Stage01. Goal advances from Stage00 to Stage01 to Stage02.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage_Maneger : MonoBehaviour {
	public GameObject Point_Start;
	public GameObject Point_End;
	public bool isBattle;

	public int Enemy_Die_Count;

	//StagePoint
	public Vector3 CameraSet_Position;
	public Vector3 CameraSet_Angle;

	public Game_Maneger _game_maneger;
	public UI_Maneger _ui_maneger;

	void Awake ( ) {
		// Additive loading keeps this stage loaded while adding "Base".
		SceneManager.LoadScene("Base", LoadSceneMode.Additive);
	}

	// Use this for initialization
	void Start () {
		_game_maneger = GameObject.FindGameObjectWithTag("GameManeger").GetComponent<Game_Maneger>();
		_ui_maneger = GameObject.FindGameObjectWithTag("GameManeger").GetComponent<UI_Maneger>();
		_game_maneger.Character.GetComponent<Character>().isBattle = isBattle;

		if ( Application.loadedLevelName == "Stage00" ) {
			_ui_maneger.Guide_Move.SetActive(true);
			// The move guide hides after 5 seconds, the battle guide after 20.
			Invoke ("MoveGuide_Switch" , 5 );
		}
		if ( Application.loadedLevelName == "Stage01" ) {
			Invoke ("BattleGuide_Switch" , 20 );
			_ui_maneger.Guide_Battle.SetActive(true);
		}
	}

	void MoveGuide_Switch () {
		_ui_maneger.Guide_Move.SetActive(false);
	}

	void BattleGuide_Switch () {
		_ui_maneger.Guide_Battle.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	}

	public void Goal () {
		// In any other scene Goal does nothing.
		if ( Application.loadedLevelName == "Stage00" ) {
			SceneManager.LoadScene("Stage01");
		}
		if ( Application.loadedLevelName == "Stage01" ) {
			SceneManager.LoadScene("Stage02");
		}
	}

	public void Reset() {
		_game_maneger.Character.transform.position = Point_Start.transform.position;
	}
}
