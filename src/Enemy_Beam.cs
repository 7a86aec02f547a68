/*
 * Draws a beam from this object with a LineRenderer and keeps both turned toward the character
 * from Game_Maneger.
 */
using UnityEngine;

public class Enemy_Beam : MonoBehaviour {
	public LayerMask _layermask;
	public float Range = 100;
	private Ray shotRay;
	public LineRenderer _linerenderer;
	public ParticleSystem _particle;
	private Game_Maneger _gamemaneger;

	// Use this for initialization
	void Start () {
		_gamemaneger = GameObject.FindGameObjectWithTag("GameManeger").GetComponent<Game_Maneger>();
		Shot();
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(_gamemaneger.Character.transform);
		_linerenderer.transform.LookAt(_gamemaneger.Character.transform);
	}

	/// <summary>
	/// The endpoints are set once, from the transform at Start; e.g. with Range 100 the far end
	/// lies 100 units along that forward direction.
	/// </summary>
	void Shot ( ) {
		shotRay.origin = transform.position;
		shotRay.direction = transform.forward;

		_linerenderer.enabled = true;
		_linerenderer.SetPosition(0, transform.position);
		_linerenderer.SetPosition(1, shotRay.origin + shotRay.direction * Range);


	}
}
