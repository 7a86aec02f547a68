/*
 * Timed fire zone that damages enemies entering its trigger and is destroyed after DestoryTime.
 */
using UnityEngine;

public class FireArea : MonoBehaviour {
	public float DestoryTime;
	public int Damege = 2;
	public Light _light;
	public ParticleSystem _effect;
	public SphereCollider _SphereCollider;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, DestoryTime);
	}

	public void OnTriggerEnter(Collider other) {
		if( other.gameObject.GetComponent<Enemy_Base>())
		{
			other.gameObject.GetComponent<Enemy_Base>().HPSub(Damege);
		}
		if( other.gameObject.GetComponent<Enemy_Balor_Under>())
		{
			// Integer halving: the default 2 gives 1, and an odd value such as 1 gives 0.
			other.gameObject.GetComponent<Enemy_Balor_Under>().HPsub(Damege/2);
		}
	}

	public void Switch_Fire_Area () {
		// Each call compounds, so two calls give four times the damage and radius.
		DestoryTime*=3;
		_light.range = _light.range * 2;
		_effect.startSize = _effect.startSize * 2;
		Damege *= 2;
		_SphereCollider.radius = _SphereCollider.radius * 2;
	}

}
