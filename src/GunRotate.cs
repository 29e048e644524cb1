/*
 * Adds a component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour {


	void Start () {
	
	}
	

	void Update () {
	
	}
}
