/*
 * Fades objects that share this object's tag while they overlap its trigger. Entering saves the
 * material's "_Color" alpha and replaces it with alpha, and leaving puts the saved value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraPoint : MonoBehaviour {
	public Shader hitshader;
	public float alpha;
	private float o_alpha;

	public void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == this.tag){
			if(other.gameObject.GetComponent<MeshRenderer>().material){
				Material mt = other.gameObject.GetComponent<MeshRenderer>().material;
				mt.EnableKeyword("_Color");
				Color color = mt.GetColor ("_Color");
				// o_alpha is a single field, so it holds the alpha of whichever tagged object
				// entered most recently.
				o_alpha = color.a;
				mt.SetColor("_Color", new Color(color.r,color.g,color.b,alpha));
			}
		}
	}

	public void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == this.tag){
			if(other.gameObject.GetComponent<MeshRenderer>().material){
				Material mt = other.gameObject.GetComponent<MeshRenderer>().material;
				mt.EnableKeyword("_Color");
				Color color = mt.GetColor ("_Color");
				mt.SetColor("_Color", new Color(color.r,color.g,color.b,o_alpha));
				o_alpha = 0;
			}
		}
	}

}
