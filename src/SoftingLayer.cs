/*
 * At Start, puts this object's MeshRenderer and SkinnedMeshRenderer, whichever exist, on the Model
 * sorting layer.
 */
using UnityEngine;

public class SoftingLayer : MonoBehaviour {
	void Start () {
		if (GetComponent<MeshRenderer> ()) {
			GetComponent<MeshRenderer>().sortingLayerName = "Model";
		}
		if (GetComponent<SkinnedMeshRenderer> ()) {
			GetComponent<SkinnedMeshRenderer>().sortingLayerName = "Model";
		}
	}
}
