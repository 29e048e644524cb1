/*
 * Moves a boss through a string-keyed state machine in Update, only while the UI is in GameRun. It
 * lowers the shared control transform, stops its scroll once the boss is 70% of the way up the
 * screen, then arms the flower guns and puts each obj part on layer 8 as a target. The boss sweeps
 * between x limits, pausing 3 seconds at each end, until no part is left on layer 8. It then pays
 * out reward and score, declares a win, restores the scroll speed and plays staggered explosions.
 */
using UnityEngine;
using System.Collections;

// 骨灰级阵雨之枪 睡眠模式版
public class Boss04 : Boss {
	public GameObject[] obj;

	private void Start () {
		Init ();
		state = "move";
	}

	private void MyDead (string name) {
	}

	private void Update () {
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			switch (state) {
			case "move":
				// Lerp with factor deltaTime closes that fraction of the gap to 50 each frame. If
				// control starts at 70, the gap of 20 falls below 4 after about 1.6 seconds, and
				// that ends this state.
				UIManager.UIManagerScript.control.position = new Vector3 (UIManager.UIManagerScript.control.position.x, Mathf.Lerp (UIManager.UIManagerScript.control.position.y, 50, Time.deltaTime), UIManager.UIManagerScript.control.position.z);
				if (UIManager.UIManagerScript.control.position.y < 54) {
					state = "move1";
				}
				break;
			case "move1":
				if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y <= Screen.height * 0.7f) {
					UIManager.UIManagerScript.controlScript.moveSpeed = 0;
					state = "move2";
				}
				break;
			case "move2":
				thisTransform.Translate (Vector3.left * Time.deltaTime * 15);
				if (thisTransform.position.x > -10) {
					state = "MoveLeft";
					for (int i=0; i<flower.Length; i++) {
						flower [i].enabled = true;
					}
					// npcBoss is sized by flower.Length but filled from obj, so obj needs at least
					// as many entries as flower.
					UIManager.npcBoss = new Transform[flower.Length];
					for(int i = 0 ; i < flower.Length ; i ++){
						UIManager.npcBoss [i] = obj [i].transform;
						obj [i].layer = 8;
					}
				}
				break;
			case "MoveLeft":
				thisTransform.Translate (Vector3.left * Time.deltaTime * 15);
				if (thisTransform.position.x > 0) {
					state = "Hold";
					StartCoroutine (BossHold ("MoveRight"));
				}
				for (int i=0; i<flower.Length; i++) {
					// return leaves Update for this frame, so the state becomes dead only on a
					// frame where no obj part is on layer 8. This check also runs on the frame the
					// state turns to Hold.
					if (obj [i].layer == 8) {
						return;
					}
				}
				state = "dead";
				break;
			case "MoveRight":
				thisTransform.Translate (Vector3.right * Time.deltaTime * 15);
				if (thisTransform.position.x < -20) {
					state = "Hold";
					StartCoroutine (BossHold ("MoveLeft"));
				}
				for (int i=0; i<flower.Length; i++) {
					if (obj [i].layer == 8) {
						return;
					}
				}
				state = "dead";
				break;
			case "Hold":
				for (int i=0; i<flower.Length; i++) {
					if (obj [i].layer == 8) {
						return;
					}
				}
				state = "dead";
				break;
			case "dead":
				if (reward) {
					ObjectBuffer.InstantiateObject (reward, Perspective (thisTransform.position), Quaternion.identity);
				}
				UIManager.UIManagerScript.controlScript.moveSpeed = 6;
				UIManager.UIManagerScript.GameOver (UIManager.UISTATE.GameWin);
				UIManager.AddScore (300);
				state = "waitDestroy";
				break;
			case "waitDestroy":
				if (!isBoom) {
					StartCoroutine (PlayBoom ());
					isBoom = true;
				}
				thisTransform.Translate (Vector3.left * Time.deltaTime * 10);
				break;
			}
		}
	}

	/// <summary>
	/// Waits 3 seconds, then resumes the given sweep direction. If the parts were all cleared
	/// during the pause, the dead state is kept instead of being overwritten.
	/// </summary>
	IEnumerator BossHold (string NextState) {
		yield return new WaitForSeconds (3);
		if (state != "dead") {
			state = NextState;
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
