/*
 * Drives a stage's sun angle, which steps between 55, 90 and 125. While isSun is set, E or Q moves
 * it 35 up or down, and KeyCheck rejects steps out of range. Sun_Process blocks keys via
 * isChangeing, may freeze the character, queues the transition clip, updates cubes, shadow
 * switches and Stage02 clouds, and schedules Sun_End after ChangeTime. Sun_End snaps the light and
 * sun area, releases the character and passes it the angle.
 */
using UnityEngine;

public class Sun_Maneger : MonoBehaviour {

	public GameObject Sun_Light;

	public Animation Sun_Animation;

	public int Sun_Angle = 90; //55 or 90 or 125 

	public int Sun_MaxAngle = 55;
	public int Sun_MinAngle = 125;

	public bool isGameManeger;

	public bool isSun;

	public bool isChangeing;

	public bool isCharacterFreze;

	public bool isSunArea;

	public GameObject SunArea_55;
	public GameObject SunArea_90;
	public GameObject SunArea_125;

	public int Sun_BackAngle; 

	/// <summary>
	/// Start replaces these ten-slot arrays with the FindObjectsOfType results, so their length
	/// matches the scene.
	/// </summary>
	private Sun_Controller[] Sun_Controllers = new Sun_Controller[10];

	private Sun_Switch[] Sun_Switchs = new Sun_Switch[10];

	public float ChangeTime;

	public Game_Maneger _game_maneger;

	public UI_Maneger _ui_maneger;

	private Light_Switch[] Light_Switches = new Light_Switch[10];

	public AudioSource Clock;

	
	void Start () {
		
		Sun_Controllers = FindObjectsOfType<Sun_Controller> (); 
		Sun_Switchs = FindObjectsOfType<Sun_Switch>();
		Light_Switches = FindObjectsOfType<Light_Switch>();

		// The managers are looked up only when isGameManeger is set; otherwise they keep their
		// inspector values, which may be null.
		if (isGameManeger) {
			_game_maneger = GameObject.FindGameObjectWithTag ("GameManeger").GetComponent<Game_Maneger> ();
			_ui_maneger = GameObject.FindGameObjectWithTag ("GameManeger").GetComponent<UI_Maneger> ();
		}
	}
	

	void Update () {
		if (isSun) {
			if(_ui_maneger!=null){
				_ui_maneger.Guide_Sun.SetActive (true);
			}

			// isChangeing stays true from Sun_Process until Sun_End, so keys pressed during a
			// change are ignored.
			if (!isChangeing) {
				KeyCheck ();
			}

			if(_ui_maneger!=null){
				UI_Update ();
			}
		} else {
			if(_ui_maneger!=null){
				_ui_maneger.Guide_Sun.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows the HUD icon for the current angle and hides the other two.
	/// </summary>
	private void UI_Update(){
		if (Sun_Angle == 55) {
			_ui_maneger.UI_Sun_55.SetActive (true);
			_ui_maneger.UI_Sun_90.SetActive (false);
			_ui_maneger.UI_Sun_125.SetActive (false);
		}
		
		if (Sun_Angle == 90) {
			_ui_maneger.UI_Sun_55.SetActive (false);
			_ui_maneger.UI_Sun_90.SetActive (true);
			_ui_maneger.UI_Sun_125.SetActive (false);
		}
		
		if (Sun_Angle == 125) {
			_ui_maneger.UI_Sun_55.SetActive (false);
			_ui_maneger.UI_Sun_90.SetActive (false);
			_ui_maneger.UI_Sun_125.SetActive (true);
		}

	}
	private void KeyCheck(){
		// Both keys in the same frame cancel out and change nothing.
		if (Input.GetKeyDown (KeyCode.E) && Input.GetKeyDown (KeyCode.Q)) {
		} else {
			if (Input.GetKeyDown (KeyCode.E)) {
				Sun_BackAngle=Sun_Angle;
				Sun_Angle+=35;
			}
			
			if (Input.GetKeyDown (KeyCode.Q)) {
				Sun_BackAngle=Sun_Angle;
				Sun_Angle-=35;
			}

			// Example: at 125, E gives 160, which is reverted to 125 with Sun_BackAngle set to 90
			// and no sound or change. At 90, Q gives 55, which goes on to Sun_Process.
			if(Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.Q)){
				
				//限界領域のキー制御
				if(Sun_Angle == 20 || Sun_Angle == 160){
					Sun_Angle = Sun_BackAngle;
					Sun_BackAngle = 90;
				}else{
					Sun_Process ();
					Clock.Play();
				}
				
			}
		}
	}
	
	private void Sun_Process(){

		isChangeing = true;
		if (isGameManeger) {
			if (isCharacterFreze) {
				_game_maneger.Character.GetComponent<Character> ().isFreeze=true;
			}
		}

		// Only the four one-step transitions have clips; each press moves one step, so these cover
		// every change KeyCheck allows.
		Sun_AnimationPlay ();
		Sun_Cubes_Rotation (Sun_Angle);
		Sun_Switchs_Rotation (Sun_Angle);
		Stage02_Cloud_Switch (Sun_Angle);
		Invoke ("Sun_End", ChangeTime);

		//影位置調整
		Switch_Shadow_Enemy ();
	}

	private void Sun_AnimationPlay(){
		
		if (Sun_BackAngle == 90 && Sun_Angle == 55) {
			Sun_Animation.PlayQueued ("Sun_90to55");
		}
		
		if (Sun_BackAngle == 55 && Sun_Angle == 90) {
			Sun_Animation.PlayQueued ("Sun_55to90");
		}
		
		if (Sun_BackAngle == 90 && Sun_Angle == 125) {
			Sun_Animation.PlayQueued ("Sun_90to125");
		}
		if (Sun_BackAngle == 125 && Sun_Angle == 90) {
			Sun_Animation.PlayQueued ("Sun_125to90");
		}

	}

	public void Sun_End(){

		
		switch(Sun_Angle){
		case 55:
			Sun_55 ();
			break;
		case 90:
			Sun_90 ();
			break;
		case 125:
			Sun_125 ();
			break;
		}
		
		if (isGameManeger) {
			if (isCharacterFreze) {
				_game_maneger.Character.GetComponent<Character> ().isFreeze=false;
			}
		}
		isChangeing = false;

		if (isGameManeger) {
			if (isCharacterFreze) {
				_game_maneger.Character.GetComponent<Character> ().Sun_Switch (Sun_Angle);
			}
		}

		//影位置調整
		Switch_Shadow_Enemy ();
	}
	public void Sun_55(){
		Sun_Animation.Stop ();
		// The clip is stopped first so that the rotation set here is the light's final one; X is
		// the sun angle, while Y and Z stay fixed.
		Sun_Light.transform.eulerAngles = new Vector3 (55, -90f, 90);
		if (isSunArea) {
			SunArea_55.SetActive (true);
			SunArea_90.SetActive (false);
			SunArea_125.SetActive (false);
		}

	}
	public void Sun_90(){
		Sun_Animation.Stop ();
		Sun_Light.transform.eulerAngles = new Vector3 (90, -90f, 90);
		if (isSunArea) {
			SunArea_55.SetActive (false);
			SunArea_90.SetActive (true);
			SunArea_125.SetActive (false);
		}
	}
	public void Sun_125(){
		Sun_Animation.Stop ();
		Sun_Light.transform.eulerAngles = new Vector3 (125, -90f, 90);
		if (isSunArea) {
			SunArea_55.SetActive (false);
			SunArea_90.SetActive (false);
			SunArea_125.SetActive (true);
		}
	}
	public void Sun_Cubes_Rotation(float f){
		foreach (Sun_Controller _Sun_Controller in Sun_Controllers) {
			if(_Sun_Controller != null){
				_Sun_Controller.Sun_Cube_Rotation(f);
			}
		}
	}

	public void Sun_Switchs_Rotation(float f){
		
		foreach (Sun_Switch _Sun_Switch in Sun_Switchs) {
			if(_Sun_Switch != null){
				if(Sun_Angle == 55){
					_Sun_Switch.Switch_55();
				}
				if(Sun_Angle == 90){
					_Sun_Switch.Switch_90();
				}
				if(Sun_Angle == 125){
					_Sun_Switch.Switch_125();
				}
			}
		}
	}

	public void Stage02_Cloud_Switch(float f){
		if (Application.loadedLevelName == "Stage02") {

			Stage02_Colud[] clouds = FindObjectsOfType<Stage02_Colud>(); 
			
			foreach (Stage02_Colud cloud in clouds) {
				cloud.Shadow_Switch(f);
			}
		}
	}
	/// <summary>
	/// Runs both when a change starts and when it ends. Every Enemy_Base first gets false, then
	/// every Enemy_Balor gets true, so an object found in both lists ends with true.
	/// </summary>
	public void Switch_Shadow_Enemy() {
		Enemy_Base[] all_base = FindObjectsOfType<Enemy_Base> ();
		Enemy_Balor[] all_balor = FindObjectsOfType<Enemy_Balor>();

		//影の表示を消していく
		foreach (var item in all_base) {
			item.Switch_Shadow_Area(false);
		}
		//影生成
		foreach (var item in all_balor) {
			item.Switch_Shadow_Area(true);
		}
	}


}
