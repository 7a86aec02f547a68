/*
 * Enemy_Base variant whose attack hook queues "Enemy_0_Attack" after the base hook runs.
 */
using UnityEngine;

public class Enemy_0 : Enemy_Base {
	public override void Attack_animation () {
		base.Attack_animation();
		_animation.PlayQueued("Enemy_0_Attack");
	}
}
