/*
 * All three methods have empty bodies, so calling them does nothing.
 */
using UnityEngine;

public class Light_Switch: MonoBehaviour {
	public void Switch_55(){
	}
	public void Switch_90(){
	}
	public void Switch_125(){
	}
}
