/*
 * Music on/off popup: Start locks input and tweens it in, and each On or Off click sets
 * UIManager.playMusic, restarts music, rescales the two note icons and tweens it out. AnimaFinish
 * tells the opening tween (curButton still "init") from the closing one, which returns to the
 * previous menu.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	public TweenTransform anima;//抬入抬出动画

	public Transform[] music;//音符按钮

	string curButton = "init";

	void Start () {
		UIManager.isClickButton = true;
		anima.Toggle();
		Change();
	}

	void AnimaFinish(){
		if (curButton != "init") {
			// If the previous menu object still exists it is sent ChangeAnima; otherwise that menu
			// is rebuilt.
			if (UIManager.UIManagerScript.currentMenu [(int)UIManager.UIManagerScript.preUIState].menu) {
				UIManager.UIManagerScript.currentMenu [(int)UIManager.UIManagerScript.preUIState].menu.SendMessage("ChangeAnima");

			} else {
				UIManager.UIManagerScript.UpdateMenu (UIManager.UIManagerScript.preUIState);
			}

			Destroy (gameObject);
		}
		curButton = string.Empty;
		UIManager.isClickButton = false;
	}

	void Change() {
		if (UIManager.playMusic) {
			// The enlarged icon marks the active choice.
			music[0].localScale = new Vector3(1.3f,1.3f,1.3f);
			music[1].localScale = Vector3.one;
		} else {
			music[0].localScale = Vector3.one;
			music[1].localScale = new Vector3(1.3f,1.3f,1.3f);
		}
	}

	void ButtonMessage (string name) {
		if(UIManager.isClickButton)
			return;
		curButton = name;
		if (name == "On") {
			UIManager.playMusic = true;
			UIManager.UIManagerScript.PlayMusic(-1);
			Change();
		} else if (name == "Off") {
			UIManager.playMusic = false;
			Change();
			UIManager.UIManagerScript.PlayMusic(-1);
		}
		anima.Toggle();
	}
}
