/*
 * Mirror of Shadow_Area: enemies inside get sun behaviour and leaving restores shadow behaviour,
 * with the same opposite boolean for Enemy_Base and Enemy_Balor.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sun_Area : MonoBehaviour {
	/// <summary>
	/// OnTriggerStay reapplies the state on every physics step, not just on entry.
	/// </summary>
	public void OnTriggerStay(Collider other) {
		if ( other.gameObject.GetComponent<Enemy_Base>()) {
			other.gameObject.GetComponent<Enemy_Base>().Switch_Shadow_Area(false);
		}
		if ( other.gameObject.GetComponent<Enemy_Balor>()) {
			other.gameObject.GetComponent<Enemy_Balor>().Switch_Shadow_Area(true);
		}
	}
	public void OnTriggerExit(Collider other) {
		if ( other.gameObject.GetComponent<Enemy_Base>()) {
			other.gameObject.GetComponent<Enemy_Base>().Switch_Shadow_Area(true);
		}
		if ( other.gameObject.GetComponent<Enemy_Balor>()) {
			other.gameObject.GetComponent<Enemy_Balor>().Switch_Shadow_Area(false);
		}
	}
}
