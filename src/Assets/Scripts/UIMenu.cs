/*
 * Serializable record that pairs a transform with a depth value, plus a menu transform hidden from
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class UIMenu
{
	public Transform obj;
	public float depth;
	
	[HideInInspector]
	public Transform menu;
}
