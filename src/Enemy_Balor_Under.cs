/*
 * Passes damage received on this part straight to the linked Enemy_Balor's HPSub.
 */
using UnityEngine;

public class Enemy_Balor_Under : MonoBehaviour {
	public Enemy_Balor _enemy_balor;

	public void HPsub (int i) {
		_enemy_balor.HPSub(i);
	}
}
