/*
 * Holds a flower's bullet prefab, muzzles, shot count, timings and effect; Init does nothing.
 */
using UnityEngine;

public class FlowerAttribute : MonoBehaviour {
	public GameObject bullet;
	public Transform[] bulletPos;
	public int num;
	public float numTime;
	public float intervalTime;
	public GameObject effects;
	
	[HideInInspector]
	public GameObject curBullet;
	
	public void Init(){
	}
}
