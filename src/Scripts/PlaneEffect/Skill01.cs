/*
 * Moves a skill sweep forward at 35 units per second and damages targets along a line across it,
 * deactivating once it passes the top of the screen.
 */
using UnityEngine;

public class Skill01 :MonoBehaviour
{
	Transform thisTransform;
	void Start ()
	{
		thisTransform = transform;
	}

	void OnEnable ()
	{
		CancelInvoke("OutScreen");
		// Cancelling first keeps a re-enabled object from stacking repeats; the check runs once a
		// second after a one-second delay.
		InvokeRepeating("OutScreen",1,1);
	}

	void OutScreen ()
	{
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height)
		{
			gameObject.SetActiveRecursively(false);
		}
	}

	RaycastHit hit;
	LayerMask layer;
	void Update ()
	{
		thisTransform.Translate (Vector3.forward * Time.deltaTime * 35, Space.World);
		// The 25 rays aim at points 2 units apart, from x-25 to x+23. An object crossed by several
		// rays gets several ApplyDamage 80 messages in one frame.
		for(int i=0;i<25;i++)
			rayTest (new Vector3(thisTransform.position.x - 25 + i*2 , thisTransform.position.y , thisTransform.position.z));
	}

	void rayTest (Vector3 pos)
	{
		if (Physics.Raycast (UIManager.UIManagerScript.gameCameraTrans.position, pos - UIManager.UIManagerScript.gameCameraTrans.position, out hit, 230, 256))
		{
			print(hit.collider.gameObject);
            hit.transform.SendMessage("ApplyDamage",80);
		}
	}
}
