/*
 * Spins its object about the negative local Z axis at 800 degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	Transform thisTransform;
	void Start ()
	{
		thisTransform = transform;
	}
	
	void Update ()
	{
		thisTransform.Rotate(Vector3.back * 800 * Time.deltaTime);
	}
}
