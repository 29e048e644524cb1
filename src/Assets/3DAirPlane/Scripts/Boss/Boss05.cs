/*
 * Runs a two-sister boss that drifts forward at 6 units per second in world space while its state
 * machine runs during GameRun. It backs down until it is under 75% of screen height, then arms all
 * five flower guns and makes four obj parts targetable. Each MyDead call counts a fallen part,
 * which speeds up flower[4] and finally exposes the body itself. Player skill damage hits the body
 * once per skill activation while the body is on layer 8.
 */
using UnityEngine;
using System.Collections;

// Boss 5 双生姐妹
public class Boss05 : Boss {
	public GameObject[] obj;
	public Transform[] rotationAxis;
	private bool isHurted;
	private int deadNum;

	private void Start () {
		Init ();
		state = "move1";
	}

	private void MyDead (string name) {
		deadNum ++;
		// The third call sets flower[4] to an interval of 2. The fourth and later calls set it to
		// 1, and only then does the body become the sole npcBoss target on layer 8.
		if (deadNum >=4) {
			UIManager.npcBoss = new Transform[]{thisTransform};
			thisTransform.gameObject.layer = 8;
			flower[4].intervalTime = 1;
		}else if (deadNum >=3) {
			flower[4].intervalTime = 2;
		}
	}

	private void Update () {
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			if (PCManager.pcSkill) {
				if (!isHurted && thisTransform.gameObject.layer == 8) {
					ApplyDamage  (PCManager.pcSkillDamage);
					isHurted = true;
				}
			}else {
				isHurted = false;
			}
			thisTransform.Translate (Vector3.forward * Time.deltaTime * 6, Space.World);
			switch (state) {
			case "move1":
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >=Screen.height*0.75f) {
					thisTransform.Translate (Vector3.back * Time.deltaTime * 15);
				}else {
					state = "move2";
					UIManager.npcBoss = new Transform[]{flower[0].transform,flower[1].transform,flower[2].transform,flower[3].transform};
					flower[0].enabled = true;
					flower[1].enabled = true;
					flower[2].enabled = true;
					flower[3].enabled = true;
					flower[4].enabled = true;
					obj[0].layer = 8;
					obj[1].layer = 8;
					obj[2].layer = 8;
					obj[3].layer = 8;
				}
				Move2 ();
				break;
			case "move2":
				Move2 ();
				break;
			case "dead":
				if (reward) {
					ObjectBuffer.InstantiateObject (reward, Perspective (thisTransform.position), Quaternion.identity);
				}
				UIManager.AddScore(300);
				UIManager.UIManagerScript.GameOver (UIManager.UISTATE.GameWin);
				state ="waitDestroy";				break;
			case "waitDestroy":
				flower[4].enabled = false;
				// Called every frame in this state, so a new DestroyPlane starts each frame. Each
				// one nudges the boss down once and destroys it 4 seconds later.
				StartCoroutine(DestroyPlane());
				break;
			}
		}
	} 


	private void Move2 (){
		rotationAxis[0].Rotate (Vector3.down * Time.deltaTime * 15);
		// PingPong(Time.time*5, 24)-12 sways the z angle between -12 and 12 degrees. At Time.time
		// 3 it gives 15-12 = 3.
		thisTransform.rotation = Quaternion.Euler (0, 0, Mathf.PingPong (Time.time * 5, 24) - 12);
	}

	IEnumerator DestroyPlane(){
		thisTransform.Translate(Vector3.down*Time.deltaTime*3);
		yield return new WaitForSeconds(4);
		Destroy (gameObject);
	}
}
