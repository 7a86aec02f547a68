using UnityEngine;

/// <summary>
/// Destroys its object Time seconds after spawn.
/// </summary>
public class Effect_Timer : MonoBehaviour {

	/// <summary>
	/// This field hides UnityEngine.Time inside this class.
	/// </summary>
	public float Time;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, Time );
	}
	
}
