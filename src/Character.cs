/*
 * Player controller: each frame it reads movement input, limits it and applies it through a
 * NavMeshAgent, and in battle stages it fires homing FireBall objects or drops FireArea objects at
 * Fire_Point. Stage_Maneger supplies the camera placement and start point and sets isBattle, which
 * switches the walk model, shadow casting and the Battle object. Damage arrives through HPSub, and
 * HPCheck starts the Die coroutine once HP reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class Character : MonoBehaviour {
	public int MaxHP;
	public int HP;
	public float Speed;
	public float Fire_Time;
	public GameObject WalkModel;
	public Transform Camera_Axis;
	public GameObject Camera;
	public GameObject Battle;
	public UnityEngine.AI.NavMeshAgent _navmeshagent;
	public Animator _animator;
	public Shader cutoutshader;
	public bool isFreeze;
	public bool isBattle;
	public MeshRenderer _base;
	public GameObject FireArea;
	public GameObject FireBall;
	public Transform Fire_Point;
	public GameObject UI_Battle;
	public RectTransform UI_HPBar;
	public GameObject UI_GameOver;
	private Vector3 Direction;
	private bool Sun_55;
	private bool Sun_125;

	private UI_Maneger _ui_maneger;
	private Stage01 _stage01;
	private Stage02 _stage02;

	public AudioSource Fire;
	public AudioSource Fire2;
	public AudioSource Damege;
	public AudioSource GameOver;

	private bool isdie;
	[HideInInspector]
	public bool ismenu;


	// Use this for initialization
	void Start () {
		Camera.transform.localPosition = FindObjectOfType<Stage_Maneger>().CameraSet_Position;
		Camera.transform.localEulerAngles = FindObjectOfType<Stage_Maneger>().CameraSet_Angle;
		_navmeshagent.Warp(FindObjectOfType<Stage_Maneger>().Point_Start.transform.position);
		if ( isBattle ) {
			WalkModel.SetActive(false);
			_base.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		else {
			WalkModel.SetActive(true);
			_base.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
	}

	// Update is called once per frame
	void Update () {
		// While ismenu is true nothing below runs, so input, combat, the HP bar and the death
		// check all pause.
		if( ismenu == false ) {
			Move_Input( );
			// The order matters: Move_Input writes Direction, Move_Limit and Move_Freeze then trim
			// it, and only Move_Attach applies it to the agent.
			Move_Limit( );
			Move_Freeze( );
			Move_Attach( );
			Move_Animation( );
			Battle_Process( );
			UIUpdate( );
			HPCheck( );
		}
	}

	void Move_Animation () {

	}

	void Move_Input ( ) {
		Vector3 Forward = transform.TransformDirection(Vector3.forward );
		Vector3 Right = transform.TransformDirection(Vector3.right );
		Direction = ( Input.GetAxis("Horizontal") * Right ) + ( Input.GetAxis("Vertical") * Forward );
	}

	void Move_Attach ( ) {
		_navmeshagent.Move( Direction * Speed * Time.deltaTime);
	}

	/// <summary>
	/// Sun_55 allows only positive world X movement and Sun_125 only negative; e.g. with Sun_55
	/// set, input giving x = -0.7 becomes 0 while y and z stay.
	/// </summary>
	void Move_Limit( ) {
		if( Sun_55 == true ) {
			if ( Direction.x <= 0 ) {
				Direction.x = 0;
			}
		}
		if( Sun_125 == true ) {
			if ( Direction.x >= 0 ) {
				Direction.x = 0;
			}
		}
	}

	void Move_Freeze ( ) {
		if ( isFreeze == true ) {
			Direction = Vector3.zero;
		}
	}

	/// <summary>
	/// Only 55, 90 and 125 change the flags; any other value keeps the current limits.
	/// </summary>
	public void Sun_Switch ( int i ) {
		if ( i == 55 ) {
			Sun_55 = true;
			Sun_125 = false;
		}
		if ( i == 90 ) {
			Sun_55 = false;
			Sun_125 = false;
		}
		if ( i == 125 ) {
			Sun_55 = false;
			Sun_125 = true;
		}
	}

	public void Camera_Y_Rotation ( float f ) {
		Debug.Log("Rotation" + f);
		Camera_Axis.eulerAngles = new Vector3(Camera_Axis.eulerAngles.x,f ,Camera_Axis.eulerAngles.z);
	}

	public float Get_Camera_Y ( ) {
		return Camera_Axis.eulerAngles.y;
	}

	public void Battle_Process ( ) {
		if ( isBattle ) {
			Battle.SetActive(true);
			Attack( );
		}
		else {
			Battle.SetActive(false);
		}
	}

	public void Attack ( ) {
		if ( Input.GetMouseButtonDown(0) ) {
			// Holding the left button repeats Attack_Fire every Fire_Time seconds, starting almost
			// at once; releasing it cancels the repetition.
			InvokeRepeating("Attack_Fire", 0.001f, Fire_Time);
		}
		if ( Input.GetMouseButtonUp(0) ) {
			CancelInvoke("Attack_Fire");
		}
		if ( Input.GetMouseButtonDown(1) ) {
			Put_Fire( );
		}
	}

	public void Attack_Fire ( ) {
		Fire.Play();
		GameObject fb = Instantiate( FireBall, Fire_Point.position, Quaternion.identity);
		// The nearest enemy becomes the target; when there is none, the ball is aimed at the
		// character's own transform.
		if(GetEnemy(0) !=  null) {
			fb.GetComponent<FireBall>().Target = GetEnemy(0);
		}
		else {
			fb.GetComponent<FireBall>().Target = this.transform;
		}
	}

	public void Put_Fire ( ) {
		Fire2.Play();
		Instantiate(FireArea, Fire_Point.position, Quaternion.identity);
	}

	public Transform GetEnemy ( int i ) {
		Enemy_Base[ ] allEnemies = FindObjectsOfType<Enemy_Base>( );
		Transform[] allTransforms = allEnemies.Select(e => e.transform).ToArray();
		Transform[] trArray = allTransforms.OrderBy(e => Vector3.Distance(e.position,transform.position)).ToArray( );
		try{
			if( trArray[i] == null ) {
				return null;
			}
			else {
				return trArray[i];				
			}
		}
		catch (System.IndexOutOfRangeException) { 
			Transform tr = null;
			try {
				tr = FindObjectOfType<Enemy_Balor>().HitPoint;
			}
			catch (System.NullReferenceException) {
				return null;
			}
			if( tr != null) {
				return tr;
			}
			else {
				return null;
			}
		}
	}

	public void HPSub ( int i ) {
		HP -= i;
		Damege.Play();
	}

	public void HPCheck () {
		if(isdie == false) {
			// isdie makes sure the Die coroutine starts only once, even though this check runs
			// every frame.
			if( HP <= 0 ) {
				isdie = true;
				StartCoroutine("Die");
			}
		}
	}

	public IEnumerator Die( ) {
		Debug.Log("die");
		CancelInvoke("Attack_Fire");
		BGM_Stop();
		isFreeze = true;
		_ui_maneger = GameObject.FindGameObjectWithTag("GameManeger").GetComponent<UI_Maneger>();
		_ui_maneger.inGame.SetActive(false);
		UI_GameOver.SetActive(true);
		if (GameOver != null) {
			GameOver.Play();
		}
		// WaitForSeconds counts scaled time, so at 0.2 the 1.25 second wait lasts about 6.25 real
		// seconds before time is restored and the restart runs.
		Time.timeScale = 0.2f;
		yield return new WaitForSeconds(1.25f);
		Debug.Log("Die_Load");
		Time.timeScale = 1f;
		_ui_maneger.ReStart();
	} 

	void BGM_Stop () {
		if ( Application.loadedLevelName == "Stage01" ) {
			_stage01 = GameObject.FindGameObjectWithTag("StageManeger").GetComponent<Stage01>();
			_stage01._bgm.Stop();
			Debug.Log("Stop");
		}
		if ( Application.loadedLevelName == "Stage02" ) {
			_stage02 = GameObject.FindGameObjectWithTag("StageManeger").GetComponent<Stage02>();
			_stage02._boss.Stop();
			_stage02._battle.Stop();
		}
	}



	public void UIUpdate () {
		HPHide();
	}

	void HPHide () {
		float sizeX;
		// The cast avoids integer division; e.g. HP 30 of MaxHP 120 gives 0.25, which shrinks the
		// bar to a quarter of its width.
		sizeX = ( (float)HP / MaxHP );
		UI_HPBar.localScale = new Vector3( sizeX , 1, 1);
	}

}
