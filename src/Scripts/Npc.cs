/*
 * Serves as the base behaviour for ground enemies. Init scales health by difficulty, enables the
 * attached FlowerAttribute and starts on-screen polling, which keeps the shared counter
 * UIManager.ScreenNpcNum in step. ApplyDamage flashes the renderers on each hit. When health runs
 * out, it awards score and kill count, spawns explosion, reward and smoke, and sets state to
 * "dead" for the subclass Update to act on. GunRotate and Perspective aim the turret at the
 * player.
 */
using UnityEngine;
using System.Collections;

public class Npc : MonoBehaviour {

	public GameObject bullet;

	public int id;

	public Transform gunAxis;

	public int maxBlood;

	public Transform[] bulletPos;

	[HideInInspector]
	public FlowerAttribute flower;

	public MeshRenderer[] myRender;

	public Material[] mat ;

	public GameObject explosion;

	public Transform explosionPos;

	public GameObject smoke;

	protected GameObject smokeObj;

	public GameObject reward;

	protected float moveSpeed;

	protected string state;

	protected Transform thisTransform;

	private bool isFlash;

	private bool inScreen;

	public void Init(){
		// Each call multiplies maxBlood again, so calling Init twice would compound the difficulty
		// scaling.
		maxBlood *= UIManager.gameFacilityValue;
		if(thisTransform == null) thisTransform = transform;
		if(flower != null)flower.enabled = true;
		
		state = "move";

		if(explosionPos == null) explosionPos = thisTransform;
		
		// Polling starts after one second and repeats every half second until the unit first
		// appears on screen.
		InvokeRepeating("CheckInScreen", 1f, 0.5f);
		
	}

	public void OnDestroy(){
		// The counter is only decremented if this unit was counted, so units that never entered
		// view do not lower it.
		if(inScreen){
			inScreen = false;
			UIManager.ScreenNpcNum--;
		}
	}
	
	void CheckInScreen(){
		Vector3 t = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
		if(t.x > 0 && t.x < Screen.width && t.y >0 && t.y < Screen.height){
			inScreen = true;
			UIManager.ScreenNpcNum++;
			CancelInvoke("CheckInScreen");
			// On entering view, polling switches to watching for exit; once the unit leaves, both
			// polls stop and it is not counted again.
			InvokeRepeating("CheckOutScreen", 1f, 0.5f);
		}
	}
	
	void CheckOutScreen(){
		if(inScreen){
			Vector3 t = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
			if(t.x < 0 || t.x > Screen.width || t.y <0 || t.y > Screen.height){
				UIManager.ScreenNpcNum--;
				inScreen = false;
			}
		}
		if(!inScreen)CancelInvoke("CheckOutScreen");
	}
	
	public void ApplyDamage(int damage){
		if(maxBlood > 0){
			Flash();
			maxBlood -= damage;
		}
		if(maxBlood <= 0){
			if(thisTransform){
				// Layer 0 marks a unit already killed, so the death steps run only once; a missing
				// transform also ends the call.
				if(thisTransform.gameObject.layer == 0)return;
			}else return;
			
			UIManager.AddEnemy(id);
			CancelInvoke("CheckInScreen");
			StopCoroutine("FlashChange");
			if(explosion)Instantiate(explosion, explosionPos.position, Quaternion.identity);
			if(reward){
				// Ids 2 and 3 drop the reward 4 units above the unit; other ids drop it where the
				// camera ray through the unit meets the plane set by UIManager.h.
				if(id == 2 || id == 3)Instantiate(reward, thisTransform.position + new Vector3(0,4,0), Quaternion.identity);
				else Instantiate(reward, Perspective(thisTransform.position), Quaternion.identity);
			}
			if(smoke && smokeObj == null)smokeObj = Instantiate(smoke, explosionPos.position, Quaternion.identity)as GameObject;

			for(int i = 0; i < myRender.Length; i++) myRender[i].material = mat[2];
			if(flower != null)flower.enabled = false;
		
			UIManager.AddScore(10);
			state = "dead";
			thisTransform.parent = null;
			gameObject.layer = 0;
			if(inScreen){
				inScreen = false;
				UIManager.ScreenNpcNum--;
			}
		}
	}
	
	//gun turn
	public  void GunRotate(){
		if( PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death&&PCManager.PCManagerScript.pcObj ){
				// The gun position is projected first, so the aim direction matches what the
				// camera shows.
				Quaternion targetRotation = Quaternion.LookRotation( PCManager.PCManagerScript.pcObj.position - Perspective(gunAxis.position));
				// Only the yaw of the target rotation is kept, and it is approached at 5 times
				// deltaTime per frame, giving a smooth horizontal turn.
				gunAxis.rotation = Quaternion.Slerp(gunAxis.rotation , Quaternion.Euler(0 , targetRotation.eulerAngles.y , 0) , Time.deltaTime * 5); 
		}
	}
	
	//透视调整
	//Adjustment transmission
	public Vector3 Perspective(Vector3 targetPos){
		ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, targetPos - UIManager.UIManagerScript.gameCameraTrans.position);
		rayAngle = Vector3.Angle(ray.direction, Vector3.down);
		// Walks along the camera-to-target ray to the point whose vertical drop from the camera
		// equals UIManager.h. For example, at 60 degrees from straight down with h of 10, the
		// distance is 10 / cos 60° = 20.
		return ray.GetPoint(UIManager.h / Mathf.Cos(rayAngle/180 * Mathf.PI));
	}
	/// <summary>
	/// ray and rayAngle are scratch fields overwritten on each Perspective call.
	/// </summary>
	Ray ray;
	float rayAngle;
	void Flash(){
		if(!isFlash){
			isFlash = true;
			StartCoroutine("FlashChange");
		}
	}

	IEnumerator FlashChange(){
		for(int i = 0; i < myRender.Length; i++) myRender[i].material = mat[1];
		yield return new WaitForSeconds(0.1f);
		for(int i = 0; i < myRender.Length; i++) myRender[i].material = mat[0];
		isFlash = false;
	}
}
