/*
 * Relays triggers: a collider tagged "TriggerEnter" sends TriggerEnter to the parent, and one
 * tagged "TriggerExit" destroys only this object.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{	
	void OnTriggerEnter (Collider other)
	{	
		if(other.tag == "TriggerEnter")
		{
			transform.parent.SendMessage("TriggerEnter");
		}
		if(other.tag == "TriggerExit")
		{
			Destroy(gameObject);
		}
	}
}
