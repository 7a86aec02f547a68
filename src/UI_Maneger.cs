/*
 * Holds the HUD, menu, loading screen, guide and sun icons that other scripts toggle, and runs the
 * pause menu. Escape opens or closes it when canmenu allows. Opening plays a click, enables depth
 * of field, flags the character as in menu, stops time and frees the cursor; Back undoes each of
 * these.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class UI_Maneger : MonoBehaviour {

	public GameObject Menu;
	public GameObject inGame;
	public GameObject Loading;

	public GameObject Guide_Bridge;
	public GameObject Guide_Warp;
	public GameObject Guide_Move;
	public GameObject Guide_Sun;
	public GameObject Guide_Battle;

	public GameObject UI_Sun_55;
	public GameObject UI_Sun_90;
	public GameObject UI_Sun_125;

	//menuを開けるか
	public bool canmenu = true;
	//menuを開いているかの確認用
	private bool isopenmenu;

	public AudioSource Click;

	public DepthOfFieldDeprecated imageeffct;


	public Game_Maneger _gamemaneger;

	void Start () {
		isopenmenu = false;
		Menu.SetActive(false);
	}

	void Update () {
		GetKey ();
	}

	private void GetKey(){

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(canmenu){
				if (isopenmenu) {
					Back();
				}else{
					OpenMenu();
				}
			}
		}

	}

	/// <summary>
	/// Unity also calls Reset in the editor when the component is reset. Here it re-runs Start,
	/// hiding the menu and clearing isopenmenu without restoring time, cursor or HUD.
	/// </summary>
	public void Reset(){
		Start ();
	}

	public void OpenMenu(){
		Click.Play ();

		imageeffct.enabled=true;

		_gamemaneger.Character.GetComponent<Character> ().ismenu = true;
		// A time scale of 0 also halts Invoke timers and WaitForSeconds, so timed events pause
		// with the menu, while Update still reads Escape.
		Time.timeScale = 0;

		Cursor.visible=true;
		Screen.lockCursor = false;

		inGame.SetActive (false);
		Menu.SetActive(true);
		
		isopenmenu=true;
	}

	public void Back(){
		Click.Play ();

		imageeffct.enabled=false;

		_gamemaneger.Character.GetComponent<Character> ().ismenu = false;

		Time.timeScale = 1;

		Cursor.visible=false;
		Screen.lockCursor = true;

		inGame.SetActive (true);
		Menu.SetActive(false);
		
		isopenmenu=false;
	}

	/// <summary>
	/// Time is restored first because the menu may have set it to 0.
	/// </summary>
	public void ReStart(){
		Time.timeScale = 1;
		_gamemaneger.ReStart ();
	}

	public void Backtothetitle(){
		Time.timeScale = 1;

		Cursor.visible=true;
		Screen.lockCursor = false;

		_gamemaneger._ui_maneger.Start_Loading ();

		UnityEngine.SceneManagement.SceneManager.LoadScene ("Title");
	}
	public void Hide_GUI(bool b){
		inGame.SetActive (b);
	}

	/// <summary>
	/// true pauses like the menu and also clears canmenu, so Escape can't open the menu over the
	/// guide; false restores HUD, canmenu, the character flag and time.
	/// </summary>
	public void Hide_Guide(bool b){
		if (b) {
			Hide_GUI (false);
			canmenu = false;
			Character_ismenu (true);
			Time.timeScale = 0;
		} else {
			Hide_GUI (true);
			canmenu = true;
			Character_ismenu (false);
			Time.timeScale = 1;
		}
		imageeffct.enabled = b;
	}
	public void Character_ismenu(bool b){
		_gamemaneger.Character.GetComponent<Character> ().ismenu = b;
	}
	public void Start_Loading() {
		Loading.SetActive (true);
	}
}
