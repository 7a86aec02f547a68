/*
 * Enlarges any FireArea that enters this trigger, once per entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fire_Area : MonoBehaviour {
	public void OnTriggerEnter(Collider other) {
		if ( other.gameObject.GetComponent<FireArea>()) {
			other.gameObject.GetComponent<FireArea>().Switch_Fire_Area();
		}
	}
}
