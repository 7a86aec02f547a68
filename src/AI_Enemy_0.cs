/*
 * Chases the player: each frame the distance to the character taken from Game_Maneger is checked,
 * and within Find_Distance the sibling Enemy_0 is steered to the character's current position.
 */
using UnityEngine;

public class AI_Enemy_0 : MonoBehaviour {
	public float Find_Distance;
	private Game_Maneger _game_maneger;
	private Enemy_0 _enemy_0;
	private GameObject Character;

	// Use this for initialization
	void Start () {
		_game_maneger = GameObject.FindWithTag("GameManeger").GetComponent<Game_Maneger>();
		Character = _game_maneger.Character;
		_enemy_0 = GetComponent<Enemy_0>();
	}
	
	// Update is called once per frame
	void Update () {
		// The test is inclusive, so a character exactly Find_Distance away is chased.
		if ( Vector3.Distance(transform.position, Character.transform.position) <= Find_Distance ) {
			_enemy_0.Move(Character.transform.position);
		}
	}
}
