/*
 * Moves this object forward along world Z at moveSpeed every late update while the UI is in the
 * level-select or game-run state, and shares itself through a static reference set in Awake.
 * During game run, while the player object is shooting, it also drifts sideways toward whichever
 * screen edge the player is near, with the drift capped by an accumulated distance.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
	public static Control ControlScript;

	/// <summary>
	/// Signed sideways offset built up by the drift below and kept within about -5 to 5. It is
	/// never reset, so it follows the net lateral movement.
	/// </summary>
	float ShakeDistance = 0;

	public float moveSpeed = 3;
	
	Transform thisTransform;
	void Awake()
	{
		ControlScript = this;
		thisTransform = transform;
	}
	
	void LateUpdate ()
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.SelectLevels)
		{
			thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.World);
		}
		else if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.World);
			
			//相机震动
			
			if(PCManager.PCManagerScript.pcState == PCManager.PCSTATE.shoot)
			{
				Vector3 position = Camera.mainCamera.WorldToScreenPoint(PCManager.PCManagerScript.pcObj.position);
			
				// In the left quarter of the screen, drift left at 15 units per second until
				// ShakeDistance reaches -5. For example, at 60 fps each frame subtracts 0.25, so
				// the cap is reached in about 20 frames.
				if(position.x < Screen.width * 0.25f && ShakeDistance > -5)//条件二表示摆动
				{
					ShakeDistance -= Time.deltaTime*15;
					thisTransform.Translate(-thisTransform.right.normalized * 15.0f * Time.deltaTime, Space.World);
				}
			
				if(position.x > Screen.width * 0.75f && ShakeDistance < 5)//条件二表示归位
				{
					ShakeDistance += Time.deltaTime*15;
					thisTransform.Translate(thisTransform.right.normalized * 15.0f * Time.deltaTime, Space.World);
				}
			}
		}
	}
}
