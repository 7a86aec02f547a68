/*
 * Moves the camera by however far the character moved since the last frame, so the offset between
 * them stays the same.
 */
using UnityEngine;

public class Camera_Control : MonoBehaviour {
	public Game_Maneger _gamemaneger;
	public GameObject Character;
	private Vector3 Prev;

	void Start () {
		_gamemaneger = GameObject.FindGameObjectWithTag("GameManeger").GetComponent<Game_Maneger>();
		Character = _gamemaneger.Character;
	}

	void Update () {

	}
	/// <summary>
	/// LateUpdate runs after every Update, so the character's movement for this frame has already
	/// been applied.
	/// </summary>
	void LateUpdate () {
		Vector3 dist = Character.transform.position - Prev;
		transform.Translate( dist );
		Prev = Character.transform.position;
	}

}
