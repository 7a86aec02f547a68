/*
 * Chases the player: each frame the distance to the character taken from Game_Maneger is checked,
 * and within Find_Distance the sibling Enemy_1 is steered to the character's current position.
 */
using UnityEngine;

public class AI_Enemy_1 : MonoBehaviour {
	public float Find_Distance;
	private Game_Maneger _game_maneger;
	private Enemy_1 _enemy_1;
	private GameObject Character;

	// Use this for initialization
	void Start () {
		_game_maneger = GameObject.FindWithTag("GameManeger").GetComponent<Game_Maneger>();
		Character = _game_maneger.Character;
		_enemy_1 = GetComponent<Enemy_1>();
	}
	
	// Update is called once per frame
	void Update () {
		// The test is inclusive, so a character exactly Find_Distance away is chased.
		if ( Vector3.Distance(transform.position, Character.transform.position) <= Find_Distance ) {
			_enemy_1.Move(Character.transform.position);
		}
	}
}
