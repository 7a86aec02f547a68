/*
 * Turns the bridge once around g_cube's yaw while a Character is in its trigger: E turns it with
 * positive yaw toward E_Angle, Q with negative yaw toward Q_Angle. A press plays the sound, spawns
 * the beam effect 0.3 seconds later, disables the NavMeshObstacle and untags Model, and isEnd then
 * stops all further input and rotation.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

	public float Speed;

	//外に行く角度
	public float E_Angle;

	//元の場所に戻る角度
	public float Q_Angle;

	public UnityEngine.AI.NavMeshObstacle obstacle;

	//回転用の親
	public GameObject Root;

	//リアルに出てるモデル
	public GameObject Model;

	//見えない時のα
	public int Alpha;

	public Transform g_cube;

	//道に近づいてるか判断
	public bool inCharacer;

	private bool isRotation;

	private bool isEnd;

	//回転方向
	private float Direction;

	//戻る
	private bool isQ;

	public AudioSource SE_Bridge;

	public GameObject Effect_Bridge;

	public Transform Effect_Point;

	void Start () {
		obstacle.enabled=true;
		Root.SetActive (false);
	}


	void Update () {
		if (!isEnd) {
			if(inCharacer){
				if(!isRotation){
					
					if (Input.GetKeyDown (KeyCode.E)) {
						SE_Bridge.Play();
						Invoke ("Effect",0.3f);

						isRotation=true;
						obstacle.enabled=false;
						Direction=1;
						isQ=false;
						Model.tag="Untagged";
						// Returning skips the rotation step for this frame, so turning starts on
						// the next Update.
						return;
					}else if (Input.GetKeyDown (KeyCode.Q)) {
						SE_Bridge.Play();
						Invoke ("Effect",0.3f);

						isRotation=true;
						obstacle.enabled=false;
						Direction=-1;
						isQ=true;
						Model.tag="Untagged";
						return;
					}
				}
			}


			if (isRotation) {
				if(isQ){
					// DeltaAngle gives Q_Angle minus the yaw wrapped to ±180, which turns positive
					// once the yaw passes below Q_Angle. Example: Q_Angle 0, yaw 10, Speed 3 gives
					// 7, 4, 1, then 358, where the delta is 2, so the yaw snaps to 0.
					if (Mathf.DeltaAngle(g_cube.eulerAngles.y, Q_Angle) >= 0.1f){
						g_cube.eulerAngles =new Vector3(g_cube.eulerAngles.x,Q_Angle,g_cube.eulerAngles.z);
						isRotation= false;
						isEnd = true;
					}else{
						// Turns Speed degrees per frame about the local Y axis, with Direction
						// giving the sign; the step is not scaled by Time.deltaTime.
						g_cube.Rotate (new Vector3 (0, Direction, 0), Speed);
					}
				}else{
					// The E direction stops once the yaw has passed E_Angle going up; it does not snap.
					if(Mathf.DeltaAngle(g_cube.eulerAngles.y,E_Angle)<=-0.1f){
						isRotation=false;
						isEnd=true;
					}else{
						g_cube.Rotate (new Vector3 (0, Direction, 0), Speed);
					}

				}
			}
		}
	}

	public void Model_Set(){

		// Renderer.material returns this renderer's own material instance, so only this model
		// changes; RGB is kept and only alpha is replaced by Alpha.
		Material mat = Model.GetComponent<MeshRenderer> ().material;
		mat.EnableKeyword("_Color");
		Color c = mat.GetColor("_Color");
		mat.SetColor("_Color",new Color(c.r,c.g,c.b,Alpha));
	}

	public void OnTriggerEnter (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			inCharacer=true;
			GameObject.FindGameObjectWithTag("GameManeger").GetComponent<UI_Maneger>().Guide_Bridge.SetActive(true);
		}
	}
	public void OnTriggerExit (Collider other){
		if (other.gameObject.GetComponent<Character> ()) {
			inCharacer=false;
			GameObject.FindGameObjectWithTag("GameManeger").GetComponent<UI_Maneger>().Guide_Bridge.SetActive(false);

		}
	}


	public void Effect(){
		GameObject beam =Instantiate(Effect_Bridge,Effect_Point.position,Quaternion.identity);
		// An X rotation of 270 points the effect's forward axis straight up.
		beam.transform.eulerAngles =new Vector3(270,0,0);
	}
}
