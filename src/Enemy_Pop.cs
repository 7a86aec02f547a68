/*
 * On the first Character entry, spawns one of each Pop_Enemy prefab at Pop_Position and copies
 * isSun into its Enemy_Base. isIns then blocks any repeat.
 */
using UnityEngine;

public class Enemy_Pop : MonoBehaviour {

	public bool isIns;

	public bool isSun;

	public Transform Pop_Position;

	public GameObject[] Pop_Enemy = new GameObject[3];

	public void OnTriggerEnter (Collider other){
		if (!isIns) {
			if (other.gameObject.GetComponent<Character> ()) {

				foreach (GameObject Enemy in Pop_Enemy) {
					GameObject g =Instantiate(Enemy,Pop_Position.position,Quaternion.identity);
					g.GetComponent<Enemy_Base>().StartisSun=isSun;
				}

				isIns=true;
			}
		}
	}

}
