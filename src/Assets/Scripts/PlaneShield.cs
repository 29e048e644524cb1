/*
 * Keeps the shield on the player plane by copying pcObj's position in LateUpdate, after movement
 * in Update; it stays put while pcObj is unset.
 */
using UnityEngine;

public class PlaneShield : MonoBehaviour
{
	Transform thisTrans;
	void Awake ()
	{
		thisTrans = transform;
	}
	void LateUpdate ()
	{
		ShieldSetPosition();
	}

	public void ShieldSetPosition ()
	{
		if (PCManager.PCManagerScript.pcObj) {
			thisTrans.position = PCManager.PCManagerScript.pcObj.position;
		}
	}
}
