/*
 * Exposes boss health values through a static reference that is assigned in Start.
 */
using UnityEngine;

public class ObjectValue : MonoBehaviour
{
	
	public int[] bossBlood;
	
	public static ObjectValue objValue;
	
	void Start ()
	{
		objValue = this;
	}
}
