/*
 * Shared enemy behaviour: a NavMeshAgent moves it, trigger contact with the Character deals Damege
 * and plays the subclass attack animation, and each frame HP at or below zero destroys it. Shadow
 * and sun areas swap its speed, turning speed, damage and light between two sets of values.
 */
using UnityEngine;

public class Enemy_Base : MonoBehaviour {
	public bool StartisSun;
	public int HP;
	public int Damege;
	public Animation _animation;
	public GameObject Effect_Die;
	public GameObject Effect_Damege;
	public GameObject Light;
	public Transform RayPoint;

	public float Shadow_Speed;
	public float Shadow_AngularSpeed;
	public int Normal_Damege;

	public float Sun_Speed;
	public float Sun_AngularSpeed;
	public int Sun_Damege;

	public UnityEngine.AI.NavMeshAgent _navmeshagent;

	// Use this for initialization
	void Start () {
		_navmeshagent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		_navmeshagent.speed = Shadow_Speed;
		_navmeshagent.angularSpeed = Shadow_AngularSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		Status_Update();
	}

	public void HPSub( int i ) {
		HP -= i;
		Instantiate ( Effect_Damege, transform.position, Quaternion.identity );
	}

	public void Die ( ) {
		// The kill is counted on the Stage_Maneger before the object is removed.
		FindObjectOfType<Stage_Maneger>().Enemy_Die_Count++;
		Instantiate ( Effect_Die, transform.position, Quaternion.identity );
		Destroy(gameObject);
	}

	void Status_Update ( ) {
		if( HP <= 0 ) {
			Die( );
		}
	}

	public void Switch_Shadow_Area ( bool b ) {
		// true applies the shadow values with Light on; false applies the sun values with Light
		// off.
		if ( b == true ) {
			_navmeshagent.speed = Shadow_Speed;
			_navmeshagent.angularSpeed = Shadow_AngularSpeed;
			Damege = Normal_Damege;
			Light.SetActive(true);
		}
		else {
			_navmeshagent.speed = Sun_Speed;
			_navmeshagent.angularSpeed = Sun_AngularSpeed;
			Damege = Sun_Damege;
			Light.SetActive(false);
		}
	}

	public void Move( Vector3 v3, Transform t = null ) {
		// Destinations are ignored while the agent is off the NavMesh.
		if( _navmeshagent.isOnNavMesh ) {
			_navmeshagent.SetDestination(v3);
		}
	}

    public void Warp ( Vector3 v3, Transform t = null ) {
        _navmeshagent.Warp(v3);
    }

	public void OnTriggerEnter(Collider collision){
		if(collision.gameObject.GetComponent<Character>())
		{
			collision.gameObject.GetComponent<Character>().HPSub(Damege);
			Attack_animation( );
		}
	}

	/// <summary>
	/// Empty hook that subclasses override.
	/// </summary>
	public virtual void Attack_animation () {
	}

	public void OnTriggerExit(Collider collision){
	}
}
