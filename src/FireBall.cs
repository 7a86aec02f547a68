/*
 * Homing projectile: each frame it faces Target and moves forward Speed units per second. It deals
 * 3 damage to an Enemy_Base or 2 to an Enemy_Balor and vanishes on the hit, or vanishes after
 * DestoryTime.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {
	public Transform Target;
	public float DestoryTime;
	public float Speed;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, DestoryTime);
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(Target);
		transform.Translate( Vector3.forward * Speed * Time.deltaTime );
	}
	public void OnTriggerEnter(Collider other) {
		if( other.gameObject.GetComponent<Enemy_Base>()) {
			other.gameObject.GetComponent<Enemy_Base>().HPSub(3);
			Destroy(gameObject);
		}
		if( other.gameObject.GetComponent<Enemy_Balor>()) {
			other.gameObject.GetComponent<Enemy_Balor>().HPSub(2);
			Destroy(gameObject);
		}

	}
}
