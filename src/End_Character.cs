/*
 * Each frame, moves the agent by Horizontal and Vertical input along this object's right and
 * forward axes, scaled by Speed and frame time.
 */
using UnityEngine;

public class End_Character : MonoBehaviour {

	public UnityEngine.AI.NavMeshAgent _NavMeshAgent;

	private Vector3 Direction;

	public float Speed;

	void Start () {
	
	}

	
	void Update () {

		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 right = transform.TransformDirection(Vector3.right);

		Direction = Input.GetAxis("Horizontal") * right + Input.GetAxis("Vertical") * forward;

		_NavMeshAgent.Move (Direction * Speed * Time.deltaTime);
	}
}
