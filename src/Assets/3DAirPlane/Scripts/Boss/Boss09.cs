/*
 * Runs a four-phase boss that first speeds forward until it is above 1.4 screen heights, then
 * exposes pairs of parts one stage at a time. Between stages the shared scroll speed is raised to
 * 15 until the boss comes back to 1.3, 1.1 and then 0.9 screen heights. At each of those points
 * the speed is reset to 6 and the next pair and its flower guns are armed. Parts either spin on
 * their axi entry or yaw toward the player through GunRotate. Clearing the last pair pays out,
 * wins, and sends the wreck off with explosions.
 */
using UnityEngine;
using System.Collections;

// Boss 9 荒古主机
public class Boss09 : Boss {
	public Transform[] axi;
	public GameObject[] obj;

	private void Start () {
		Init ();
		state = "move";
	}

	private void MyDead (string name) {
	}

	void Update () {
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			thisTransform.Translate (Vector3.forward * Time.deltaTime * 6,Space.World);
			switch (state) {
			case "move":
				// This is added to the 6 above, so the boss moves at 36 per second in world space
				// here.
				thisTransform.Translate(Vector3.forward*Time.deltaTime*30,Space.World);
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >=Screen.height*1.4f){
					state = "move1";
				}
				break;
			case "move1":
				// Runs for a single frame as setup before shoot1.
				flower[0].enabled = true;
				flower[1].enabled = true;
				obj[0].layer = 8;
				obj[1].layer = 8;
				UIManager.npcBoss = new Transform[]{obj[0].transform,obj[1].transform};
				state= "shoot1";
				break;
			case "shoot1":
				if(obj[0].layer == 8){
					axi[0].Rotate(Vector3.up*Time.deltaTime*100);
				}
				if(obj[1].layer == 8){
					axi[1].Rotate(-Vector3.up*Time.deltaTime*100);
				}
				
				if(obj[0].layer ==0&&obj[1].layer==0){
					state = "move2";
				}
				break;
			case "move2": 
				// Set every frame while approaching, then dropped back to 6 on the frame the boss
				// arrives.
				UIManager.UIManagerScript.controlScript.moveSpeed = 15;
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y <=Screen.height*1.3f) {
					UIManager.UIManagerScript.controlScript.moveSpeed = 6;
					flower[2].enabled = true;
					flower[4].enabled = true;
					// flower[3] has no matching obj part. It fires through shoot2 and is switched
					// off only when obj 2 and 4 are both cleared.
					flower[3].enabled = true;
					obj[2].layer = 8;
					obj[4].layer = 8;
					state = "shoot2";
					UIManager.npcBoss = new Transform[]{obj[2].transform,obj[4].transform};
				}
				break;
			case "shoot2":
				if(obj[2].layer == 8){
					GunRotate(axi[2]);
				}
				if(obj[2].layer ==0 && obj[4].layer ==0){
					flower[3].enabled=false;
					state = "move3";
				}
				break;
			case "move3" : 
				UIManager.UIManagerScript.controlScript.moveSpeed = 15;
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y <=Screen.height*1.1f) {
					UIManager.UIManagerScript.controlScript.moveSpeed = 6;
					// flower[7] likewise has no part and is switched off when obj 5 and 6 are
					// cleared.
					flower[5].enabled =true;
					flower[6].enabled =true;
					flower[7].enabled = true;
					obj[5].layer =8;
					obj[6].layer =8;
					state = "shoot3";
					UIManager.npcBoss = new Transform[]{obj[5].transform,obj[6].transform};
				}
				break;
			case "shoot3" :
				if(obj[5].layer ==8){
					GunRotate(axi[5]);
				}
				if(obj[6].layer ==8){
					axi[6].Rotate(Vector3.up*Time.deltaTime*100);
				}
				if(obj[5].layer ==0 && obj[6].layer == 0){
					flower[7].enabled = false;
					state = "move4";
				}
				break;
			case "move4" :
				UIManager.UIManagerScript.controlScript.moveSpeed = 15;
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y <=Screen.height*0.9f) {
					UIManager.UIManagerScript.controlScript.moveSpeed = 6;
					flower[8].enabled = true;
					flower[9].enabled = true;
					obj[8].layer = 8;
					obj[9].layer = 8;
					state = "shoot4";
					UIManager.npcBoss = new Transform[]{obj[8].transform,obj[9].transform};
				}
				break;
			case "shoot4" : 
				if(obj[8].layer == 8){
					axi[8].Rotate(Vector3.up*Time.deltaTime*100);
				}
				if(obj[9].layer ==8){
					axi[9].Rotate(-Vector3.up*Time.deltaTime*100);
				}
			
				if(obj[8].layer==0 && obj[9].layer ==0){
					//  Victory
					if (reward) {
						ObjectBuffer.InstantiateObject (reward, Perspective (thisTransform.position), Quaternion.identity);
					}
					UIManager.AddScore(300);
					UIManager.UIManagerScript.GameOver (UIManager.UISTATE.GameWin);
					state ="dead";
				}
				break;
			case "dead" :
				// On top of the constant 6, the wreck leaves at 46 per second; isBoom makes
				// PlayBoom start only once.
				thisTransform.Translate(Vector3.forward*Time.deltaTime*40,Space.World);
				if (!isBoom) {
					StartCoroutine (PlayBoom ());
					isBoom = true;
				}
				break;
			}

		}

	}

	/// <summary>
	/// The parameter axi hides the field of the same name. It aims the yaw toward the player with a
	/// Slerp factor of deltaTime*3, and is skipped while pcObj is missing.
	/// </summary>
	public void GunRotate(Transform axi){
		
		if (PCManager.PCManagerScript.pcObj) {
			Vector3 vec = PCManager.PCManagerScript.pcObj.position - Perspective(axi.position);
			Quaternion rot = Quaternion.LookRotation (vec);
			
			axi.rotation = Quaternion.Slerp (axi.rotation, Quaternion.Euler (0, rot.eulerAngles.y,0), Time.deltaTime * 3);
		}
	}

	IEnumerator PlayBoom () {
		for (int i=0; i<explosionPos.Length; i++) {
			yield return new WaitForSeconds (0.2f);
			if (explosion) {
				Instantiate (explosion, explosionPos [i].position, Quaternion.identity);
			}
		}
	}
}
