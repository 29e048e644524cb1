/*
 * Sets PCManager.pcSkill between 2 and 3 seconds after enabling; OnDisable clears it too, so
 * disabling does not leave it set.
 */
using UnityEngine;

public class Skill02 : MonoBehaviour
{	
	void OnEnable ()
	{
		Invoke ("OnSkill", 2f);
		Invoke ("OffSkill", 3f);
	}

	void OnDisable ()
	{
		PCManager.pcSkill = false;
	}

	void OnSkill ()
	{
		PCManager.pcSkill = true;
	}

	void OffSkill ()
	{
		PCManager.pcSkill = false;
	}
}
