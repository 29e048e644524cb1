/*
 * Five GameObject arrays, one per fire level, toggled as sets.
 */
using UnityEngine;
using System;

[Serializable]
public class FireType {
	public GameObject[] fire01;
	public GameObject[] fire02;
	public GameObject[] fire03;
	public GameObject[] fire04;
	public GameObject[] fire05;
}
