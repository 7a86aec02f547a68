/*
 * Moves the title-screen character each frame from the Horizontal and Vertical axes through its
 * NavMeshAgent, which keeps the motion on the navmesh.
 */
using UnityEngine;
using UnityEngine.AI;

public class Title_Character : MonoBehaviour {

	public NavMeshAgent _NavMeshAgent;
	Vector3 Direction;
	
	public float Speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Both axes are taken relative to the character's own facing.
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 right = transform.TransformDirection(Vector3.right);
		Direction = (Input.GetAxis("Horizontal") * right) + (Input.GetAxis("Vertical") * forward);

		_NavMeshAgent.Move (Direction * Speed * Time.deltaTime);
	}

}
