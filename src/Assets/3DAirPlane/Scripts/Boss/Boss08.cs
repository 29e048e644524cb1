/*
 * Runs a two-phase boss that drifts forward at 6 per second. After lowering the control transform,
 * it rises until world y reaches -2 and exposes obj 0 and 1, whose axes spin in opposite
 * directions at 100 degrees per second while alive. When both report layer 0, it backs to 45% of
 * screen height and exposes obj 2–4, with guns 3 and 4 firing on a 6-second cycle. Clearing all
 * three wins, pays out, and sinks the wreck with timed explosions.
 */
using UnityEngine;
using System.Collections;

// Boss 8大帝之电晕
public class Boss08 : Boss {
	public Transform[]ep;
	public Transform[] axi;
	public GameObject[] obj;
	public Animation[] anima;


	private void Start () {
		Init ();
		state = "move";
	}

    private void MyDead(string name)
    {

		if (name == "BOSS08_03")
		{
			// Only these two part names are handled. They stop the rotation clips started in
			// move2; other names do nothing.
			anima[0].Stop("Rotate02");
		}
		else if (name == "BOSS08_02")
		{
			anima[1].Stop("Rotate01");
		}
    }

    void Update () {
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			thisTransform.Translate (Vector3.forward * Time.deltaTime * 6,Space.World);
			switch (state) {
			case "move":
				UIManager.UIManagerScript.control.position = new Vector3 (UIManager.UIManagerScript.control.position.x, Mathf.Lerp (UIManager.UIManagerScript.control.position.y, 60, Time.deltaTime), UIManager.UIManagerScript.control.position.z);
				if (UIManager.UIManagerScript.control.position.y < 64) {
					state ="move1";
				}
				break;
			case "move1":
				if(thisTransform.position.y < -2){
					thisTransform.Translate(Vector3.up*Time.deltaTime*10);
				}else{
					state="shoot1";
					flower[0].enabled = true;
					flower[1].enabled = true;
					obj[0].layer = 8;
					obj[1].layer = 8;
					UIManager.npcBoss = new Transform[]{obj[0].transform,obj[1].transform};
					//初始化状态机控制的对象
				}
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
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >=Screen.height*0.45f) {
					thisTransform.Translate (Vector3.back * Time.deltaTime * 18);
				}else {
					state = "shoot2";
					flower[2].enabled = true;
					obj[2].layer = 8;
					flower[3].enabled = true;
					flower[4].enabled = true;
					anima[0].Play("Rotate02");
					anima[1].Play("Rotate01");
					obj[3].layer = 8;
					obj[4].layer = 8;
					UIManager.npcBoss = new Transform[]{obj[2].transform,obj[3].transform,obj[4].transform};
				}
				break;
			case "shoot2":
				t+= Time.deltaTime;
				// Guns 3 and 4 stop once t passes 4 and restart at 6 if their part is still on
				// layer 8. So t from 0 to 4 is firing and 4 to 6 is silent.
				if(t > 6){
					t = 0 ;
					if(obj[3].layer == 8){
						flower[3].enabled = true;
						anima[0].Play("Rotate02");
					}
					if(obj[4].layer == 8){
						anima[1].Play("Rotate01");
						flower[4].enabled = true;
					}
				}else if(t> 4){
					flower[3].enabled = false;
					flower[4].enabled = false;
				}
				if(obj[2].layer == 0&&obj[3].layer == 0 && obj[4].layer ==0){
					UIManager.UIManagerScript.GameOver (UIManager.UISTATE.GameWin);
					state = "dead";
					UIManager.AddScore(300);
					if (reward) {
						ObjectBuffer.InstantiateObject (reward, Perspective (thisTransform.position), Quaternion.identity);
					}
					if (!isBoom) {
						StartCoroutine (Explosion ());
						isBoom = true;
					}
				} 
				break;
			case "dead":
				thisTransform.Translate (Vector3.forward * Time.deltaTime * 15);
				thisTransform.Translate (Vector3.down * Time.deltaTime * 5);

				break;
				
			}
		}
		
	}

	/// <summary>
	/// Spawns one explosion per ep entry, 0.2 seconds apart, using that entry's position and
	/// rotation.
	/// </summary>
	IEnumerator Explosion () { 
		for (int i=0; i<ep.Length; i++) {
			yield return new WaitForSeconds (0.2f);
			Instantiate(explosion,ep[i].position,ep[i].rotation);
		}
	}
}
