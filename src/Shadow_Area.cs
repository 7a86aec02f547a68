/*
 * While an enemy stays in this trigger it gets shadow behaviour, and leaving restores sun
 * behaviour. The boolean means opposite things for the two enemy kinds: Enemy_Base takes true for
 * shadow, while Enemy_Balor takes false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shadow_Area : MonoBehaviour {
	public void OnTriggerStay(Collider other) {
		if ( other.gameObject.GetComponent<Enemy_Base>()) {
			other.gameObject.GetComponent<Enemy_Base>().Switch_Shadow_Area(true);
		}
		if ( other.gameObject.GetComponent<Enemy_Balor>()) {
			other.gameObject.GetComponent<Enemy_Balor>().Switch_Shadow_Area(false);
		}
	}
	public void OnTriggerExit(Collider other) {
		if ( other.gameObject.GetComponent<Enemy_Base>()) {
			other.gameObject.GetComponent<Enemy_Base>().Switch_Shadow_Area(false);
		}
		if ( other.gameObject.GetComponent<Enemy_Balor>()) {
			other.gameObject.GetComponent<Enemy_Balor>().Switch_Shadow_Area(true);
		}
	}
}
