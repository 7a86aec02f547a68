/*
 * Runs the second stage as one scripted timeline. Start plays the battle music and runs two
 * coroutines side by side. Battle_00 plays the intro, spawns enemy waves and drives the boss Balor
 * through its phases. Load_Ending loads the Ending scene in the background and holds its
 * activation. Waves advance on the stage manager's Enemy_Die_Count and boss phases on Balor's HP.
 * After the clear event, LoadEnding sets Load_Ok and so lets the preloaded scene activate.
 */
using UnityEngine;
using System.Collections;

public class Stage02 : MonoBehaviour {

	public Stage_Maneger _stage_maneger;

	public GameObject Enemy_00;
	public GameObject Enemy_01;
	public GameObject Enemy_Balor;

	public Transform Start_Point;
	public Transform End_Point_0;
	public Transform End_Point_1;
	public Transform End_Point_2;

	public GameObject Event_BalorIn;

	public AudioSource _battle;
	public AudioSource _boss;

	// Use this for initialization
	void Start () {
		_battle.Play ();

		// Both coroutines start together, so the ending scene preloads for the whole fight and
		// waits until LoadEnding releases it.
		StartCoroutine ("Battle_00");

		StartCoroutine ("Load_Ending");
	}

	public IEnumerator Battle_00() {
		FindObjectOfType<UI_Maneger> ().Hide_GUI (false);

		// The player character is switched off for the 5.5 second intro event and switched back on
		// once the event object is hidden.
		Event_Start.SetActive (true);
		_stage_maneger._game_maneger.Character.SetActive (false);
		Event_Start.GetComponent<Animation> ().PlayQueued ("Event_Start");

		yield return new WaitForSeconds (5.5f);

		FindObjectOfType<UI_Maneger> ().Hide_GUI (true);

		_stage_maneger._game_maneger.Character.SetActive (true);
		Event_Start.SetActive (false);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (0);

		// Die counts are cumulative: the first wave spawns two enemies, so this waits for both,
		// and the next wave adds three, giving the threshold of 5.
		while (FindObjectOfType<Stage_Maneger> ().Enemy_Die_Count < 2) {
			yield return null;
		}

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);

		while (FindObjectOfType<Stage_Maneger> ().Enemy_Die_Count < 5) {
			yield return null;
		}

		// Boss entrance: the music switches to the boss track, Balor is activated with its entry
		// animation, and the BalorIn event shows for 2.3 seconds.
		_battle.Stop ();
		_boss.Play ();

		yield return new WaitForSeconds (1f);

		Enemy_Balor.SetActive (true);
		Enemy_Balor.GetComponent<Animation> ().PlayQueued ("Enemy_Balor_In");
		Event_BalorIn.SetActive (true);

		yield return new WaitForSeconds (2.3f);

		Event_BalorIn.SetActive (false);

		Enemy_00_Instance (2);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (2);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_Balor.GetComponent<Animation> ().PlayQueued ("Enemy_Balor_Action");
		Enemy_Balor.GetComponent<Enemy_Balor> ().Create_Cloud ();
	
		// Six Enemy_00 spawns since the last check, so 5 + 6 = 11.
		while (FindObjectOfType<Stage_Maneger> ().Enemy_Die_Count < 11) {
			yield return null;
		}

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (2);

		// Three more Enemy_01 spawns, so 11 + 3 = 14. From here the script stops counting deaths
		// and waits on Balor's HP instead.
		while (FindObjectOfType<Stage_Maneger> ().Enemy_Die_Count < 14) {
			yield return null;
		}

		Enemy_Balor.GetComponent<Animation> ().PlayQueued ("Enemy_Balor_In_2");

		yield return new WaitForSeconds (1f);

		Enemy_Balor.GetComponent<Enemy_Balor> ().Attack_00 ();

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);

		yield return new WaitForSeconds (3f);

		Enemy_Balor.GetComponent<Enemy_Balor> ().Move_00 ();

		yield return new WaitForSeconds (3f);

		// Sets an absolute yaw of 180 degrees rather than rotating by it, overriding whatever
		// rotation Move_00 left.
		Enemy_Balor.transform.eulerAngles = new Vector3 (0, 180, 0);

		yield return new WaitForSeconds (5f);

		Enemy_Balor.GetComponent<Enemy_Balor> ().Attack_00 ();

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (2);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		// Each HP gate polls every frame: HP at or below 150, 100 and 50 triggers Move_01, Move_02
		// and Move_03, and 0 or less leads to Die.
		while (Enemy_Balor.GetComponent<Enemy_Balor>().HP > 150) {
			yield return null;
		}

		Enemy_Balor.GetComponent<Enemy_Balor> ().Move_01 ();

		yield return new WaitForSeconds (2f);

		Enemy_Balor.transform.eulerAngles = new Vector3 (0, 180, 0);

		yield return new WaitForSeconds (2f);

		Enemy_Balor.GetComponent<Enemy_Balor> ().Attack_00 ();

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (2);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (0);

		Enemy_Balor.GetComponent<Enemy_Balor> ().Create_Cloud ();

		yield return new WaitForSeconds (1);

		Enemy_01_Instance (1);
		
		while (Enemy_Balor.GetComponent<Enemy_Balor>().HP > 100) {
			yield return null;
		}
		
		Enemy_Balor.GetComponent<Enemy_Balor> ().Move_02 ();
		
		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);
		
		while (Enemy_Balor.GetComponent<Enemy_Balor>().HP > 50) {
			yield return null;
		}
		
		Enemy_Balor.GetComponent<Enemy_Balor> ().Move_03 ();
		
		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (1);

		yield return new WaitForSeconds (2f);


		Enemy_01_Instance (2);

		yield return new WaitForSeconds (1f);

		Enemy_01_Instance (1);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (0);

		yield return new WaitForSeconds (1f);

		Enemy_00_Instance (1);
		
		while (Enemy_Balor.GetComponent<Enemy_Balor>().HP > 0) {
			yield return null;
		}
		
		Enemy_Balor.GetComponent<Enemy_Balor> ().Die ();
		
		yield return new WaitForSeconds (3f);
		
		Event_End.SetActive (true);
		FindObjectOfType<UI_Maneger> ().Hide_Guide (false);
		_stage_maneger._game_maneger.Character.SetActive (false);
		Event_End.GetComponent<Animation> ().PlayQueued ("Event_Clear");

		// LoadEnding runs four seconds after the clear animation is queued, which releases
		// Load_Ending's held activation.
		Invoke ("LoadEnding", 4);
	}

	/// <summary>
	/// Spawns Enemy_00 at Start_Point and warps it to end point i with the matching entry clip. An
	/// i outside 0 to 2 leaves it at Start_Point with no clip queued. Its shadow area is switched
	/// off either way.
	/// </summary>
	public void Enemy_00_Instance(int i){
		GameObject _enemy = Instantiate(Enemy_00, Start_Point.position, Quaternion.identity);

		if (i == 0) {
			_enemy.GetComponent<Enemy_Base> ()._animation.PlayQueued ("Enemy_00_Instance_0");
			_enemy.GetComponent<Enemy_Base> ().Warp(End_Point_0.position);
		}

		if (i == 1) {
			_enemy.GetComponent<Enemy_Base> ()._animation.PlayQueued ("Enemy_00_Instance_1");
			_enemy.GetComponent<Enemy_Base> ().Warp(End_Point_1.position);
		}

		if (i == 2) {
			_enemy.GetComponent<Enemy_Base> ()._animation.PlayQueued ("Enemy_00_Instance_2");
			_enemy.GetComponent<Enemy_Base> ().Warp(End_Point_2.position);
		}

		_enemy.GetComponent<Enemy_Base>().Switch_Shadow_Area (false);
	}

	/// <summary>
	/// Same as Enemy_00_Instance but with the Enemy_01 prefab and its own clips.
	/// </summary>
	public void Enemy_01_Instance(int i){
		GameObject _enemy = Instantiate(Enemy_01, Start_Point.position, Quaternion.identity);
		
		if (i == 0) {
			_enemy.GetComponent<Enemy_Base> ()._animation.PlayQueued ("Enemy_01_Instance_0");
			_enemy.GetComponent<Enemy_Base> ().Warp(End_Point_0.position);
		}
		
		if (i == 1) {
			_enemy.GetComponent<Enemy_Base> ()._animation.PlayQueued ("Enemy_01_Instance_1");
			_enemy.GetComponent<Enemy_Base> ().Warp(End_Point_1.position);
		}
		
		if (i == 2) {
			_enemy.GetComponent<Enemy_Base> ()._animation.PlayQueued ("Enemy_01_Instance_2");
			_enemy.GetComponent<Enemy_Base> ().Warp(End_Point_2.position);
		}
		
		_enemy.GetComponent<Enemy_Base>().Switch_Shadow_Area (false);
	}

	public GameObject Event_Start;
	public GameObject Event_End;
	
	public void LoadEnding() {
		_stage_maneger._ui_maneger.Start_Loading ();
		Load_Ok = true;
	}

	/// <summary>
	/// Set only by LoadEnding; Load_Ending holds scene activation until it becomes true.
	/// </summary>
	bool Load_Ok;
	
	IEnumerator Load_Ending() {
		AsyncOperation async = Application.LoadLevelAsync ("Ending");
		async.allowSceneActivation = false;
		// With activation held, progress stops at 0.9, so this loop waits only for the load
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
}
