/*
 * Runs a three-phase boss whose body drifts forward at 6 per second. After lowering the control
 * transform, it backs to 85% of screen height and exposes obj 0–6, then obj 7–14 at half height,
 * then obj 15–19 at 30%. Each phase advances once every part in it reports layer 0. MyDead maps a
 * fallen part's name to the gun and rotation clip it stops. Paired spinning guns fire on a
 * 6-second cycle, and the final turret yaws toward the player until obj[17] is cleared.
 */
using UnityEngine;
using System.Collections;

// BOSS  7 骨灰级屠神双子星
public class Boss07 : Boss {
	public Transform[]ep;
	public Transform axi;
	public GameObject[] obj;
	public Animation[] anima;

	private void Start () {
		Init ();
		state = "move1";
	}

    private void MyDead(string name)
    {

		if (name == "BOSS07_16")
		{
			anima[0].Stop("Rotate01");
			flower[0].enabled = false;
		}
		else if (name == "BOSS07_15")
		{
			anima[1].Stop("Rotate02");
			flower[1].enabled = false;
		}
		else if (name == "BOSS07_04")
		{
			flower[17].enabled = false;
		}
		else if (name == "BOSS07_03")
		{
			anima[2].Stop("Rotate01");
			flower[18].enabled = false;
		}
		else if (name == "BOSS07_02")
		{
			anima[3].Stop("Rotate02");
			flower[19].enabled = false;
		}
		else
		{
			// Any other name must parse as an integer flower index; for example, "5" disables
			// flower[5]. A non-numeric name makes int.Parse throw.
			flower[int.Parse(name)].enabled = false;
		}
    }

    void Update () {
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			thisTransform.Translate (Vector3.forward * Time.deltaTime * 6,Space.World);
			switch(state){
			case "move1":
				UIManager.UIManagerScript.control.position = new Vector3 (UIManager.UIManagerScript.control.position.x, Mathf.Lerp (UIManager.UIManagerScript.control.position.y, 60, Time.deltaTime), UIManager.UIManagerScript.control.position.z);
				// Lerps toward 60 with factor deltaTime. The state ends once y drops under 64, so
				// a control already below 64 passes straight through.
				if (UIManager.UIManagerScript.control.position.y < 64) {
					state = "move2";
				}
				break;
			case "move2":
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >=Screen.height*0.85f) {
					thisTransform.Translate (Vector3.back * Time.deltaTime * 20);
				}else {
					UIManager.npcBoss = new Transform[]{obj[0].transform,obj[1].transform,obj[2].transform,obj[3].transform,obj[4].transform,obj[5].transform,obj[6].transform};
					for(int i =0 ; i < 7; i ++){
						flower[i].enabled =true;
					}
					for(int i =0 ; i < 7; i ++){
						obj[i].layer =8;
					}
					anima[0].Play("Rotate01");
					anima[1].Play("Rotate02");
					flower[0].enabled = true;
					flower[1].enabled = true;
					state = "shoot1";
				} 
				break;
			case "shoot1":
				// t drives a cycle. Above 4 seconds the two spinning guns stop; above 6 it resets
				// and restarts each gun whose part is still on layer 8. A surviving gun therefore
				// fires about 4 of every 6 seconds.
				t += Time.deltaTime;
				if(t > 6){
					t =0;
					if(obj[0].layer ==8){
						flower[0].enabled = true;
						anima[0].Play("Rotate01");
					}
					if(obj[1].layer ==8){
						anima[1].Play("Rotate02");
						flower[1].enabled = true;
					}
				}else if(t > 4){
					flower[0].enabled =false;
					flower[1].enabled = false;
				}
				
				for(int i = 0 ; i < 7 ; i ++){
					// Any layer other than 0 keeps the phase going, and return skips the rest of
					// Update for this frame.
					if(obj[i].layer != 0){
						return;
					}
				}
				state= "move4";

				break;
			case "move4" : 
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >=Screen.height*0.5f) {
					thisTransform.Translate (Vector3.back * Time.deltaTime * 10);
				}else {
					state = "shoot3";
					for(int i =7 ; i < 15; i ++){
						flower[i].enabled = true;
					}
					UIManager.npcBoss = new Transform[]{obj[7].transform,obj[8].transform,obj[9].transform,obj[10].transform,obj[11].transform,obj[12].transform,obj[13].transform,obj[14].transform};
					for(int i = 7 ; i < 15 ; i++){
						obj[i].layer =8;
					}
				}
				break;
			case "shoot3":
				for(int i = 7 ; i < 15 ; i ++){
					if(obj[i].layer != 0){
						return;
					}
				}
				state = "move5";
				break;
			case "move5" :
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >=Screen.height*0.3f) {
					thisTransform.Translate (Vector3.back * Time.deltaTime * 10);
				}else {
					state = "shoot4";
					obj[15].layer =8;
					obj[16].layer =8;
					obj[17].layer =8;
					flower[15].enabled =true;
					flower[16].enabled =true;
					flower[17].enabled =true;
					obj[18].layer =8;
					obj[19].layer =8;
					anima[2].Play("Rotate01");
					anima[3].Play("Rotate02");
					flower[18].enabled= true;
					flower[19].enabled = true;

					UIManager.npcBoss = new Transform[] {obj[18].transform,obj[19].transform, obj[15].transform, obj[16].transform, obj[17].transform};
				}
				break;
			case "shoot4":
				if(obj[17].layer !=0){
					GunRotate ();
				}
				t+= Time.deltaTime;
				if(t > 6){
					t = 0 ;
					if(obj[18].layer == 8){
						flower[18].enabled = true;
						anima[2].Play("Rotate01");
					}
					if(obj[19].layer == 8){
						anima[3].Play("Rotate02");
						flower[19].enabled = true;
					}
				}else if(t> 4){
					flower[18].enabled = false;
					flower[19].enabled = false;
				}
				
				// The win is handled here rather than in the dead state. Score, reward and
				// GameOver run only once because the state leaves shoot4 in this same frame.
				if(obj[15].layer== 0 && obj[16].layer ==0 && obj[17].layer == 0 && obj[18].layer == 0 && obj[19].layer ==0){
					t = 0 ;
					UIManager.UIManagerScript.GameOver (UIManager.UISTATE.GameWin);
					if (reward) {
						ObjectBuffer.InstantiateObject (reward, Perspective (thisTransform.position), Quaternion.identity);
					}
					UIManager.AddScore(300);
					state = "dead";
					if (!isBoom) {
						StartCoroutine (Explosion ());
						isBoom = true;
					}
					
				}
				break;
			case "dead":
				thisTransform.Translate (Vector3.forward * Time.deltaTime * 10);


				break;
			}



		}

	}

	/// <summary>
	/// ep only sets the number of bursts. Each burst, 0.2 seconds apart, spawns an explosion at
	/// every explosionPos, so 3 ep entries and 4 positions give 12 explosions over 0.6 seconds.
	/// </summary>
	IEnumerator Explosion () {
		for (int i=0; i<ep.Length; i++) {
			yield return new WaitForSeconds (0.2f);
			for (int j=0; j<explosionPos.Length; j++) {
				if (explosion) {
					Instantiate (explosion, explosionPos[j].position, Quaternion.identity);
				}
			}
		}
	}

	/// <summary>
	/// Points axi's yaw at the player, keeping only the y angle of the look rotation. It eases
	/// there with a Slerp factor of deltaTime*3, about 5% of the way per frame at 60 fps. Nothing
	/// happens while pcObj is missing.
	/// </summary>
	public void GunRotate(){

		if (PCManager.PCManagerScript.pcObj) {
			Vector3 vec = PCManager.PCManagerScript.pcObj.position - Perspective(axi.position);
			Quaternion rot = Quaternion.LookRotation (vec);

			axi.rotation = Quaternion.Slerp (axi.rotation, Quaternion.Euler (0, rot.eulerAngles.y,0), Time.deltaTime * 3);
		}
	}
}
