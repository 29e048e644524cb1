/*
 * Freezes game time while the pause panel is open and turns pause-menu button messages into
 * actions. Continue, which Escape also triggers, restores time and removes the panel at once.
 * Return and Restart load a scene asynchronously, then tear down the running-game UI and restore
 * time. Setting and Vibrate flip the shared UIManager flags and show a slash icon whenever the
 * matching feature is off. UIManager.isClickButton gates every button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;
public class Pause : MonoBehaviour {
	//动画组
	public TweenTransform[] anima;

	public GameObject VoideSlashObj;
	public GameObject VibrateSlashObj;
	public UISprite musicSprite;

	string curButton;
	AsyncOperation async;

	void Start(){
		// Setting timeScale to 0 halts time-scaled motion; the Continue, Restart and Return paths
		// each set it back to 1.
		Time.timeScale = 0.0f;
		SetVoideSlash();
		SetVibrateSlash();
		UIManager.isClickButton = false;
	}

	void Update(){
		if(Input.GetKeyUp(KeyCode.Escape)){
			ButtonMessage("Continue");
		}
	}

	#region 设置相关
	void SetVoideSlash(){
		if(UIManager.playMusic){
			VoideSlashObj.SetActive(false);
		}else{
			VoideSlashObj.SetActive(true);
		}
	}
	void SetVibrateSlash(){
		if(UIManager.playVibrate){
			VibrateSlashObj.SetActive(false);
		}else{
			VibrateSlashObj.SetActive(true);
		}
	}

	void ChangeMusic(){
		if(UIManager.playMusic){
			musicSprite.spriteName = "MusicOn";
		}else{
			musicSprite.spriteName = "MusicOff";
		}
		UIManager.UIManagerScript.PlayMusic(-1);
	}
	#endregion
	
	/// <summary>
	/// Acts on the button last stored by ButtonMessage, then clears it so a repeated call falls to
	/// the default branch.
	/// </summary>
	void AnimaFinish(){
		switch (curButton){
		case "Continue":
			break;
		case "Restart":
			StartCoroutine(Restart());
			break;
		case "Return":
			break;
		case "init":
			break;
		case "Setting":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.GameSetting);
			Destroy(gameObject);
			break;
		default:
			break;
		}
		curButton = string.Empty;
	}
	void ButtonMessage(string name){
		// While another action holds the click flag, button presses are ignored entirely.
		if(UIManager.isClickButton) return;
		curButton = name;
		if(curButton == "Continue"){
			UIManager.UIManagerScript.uiState = UIManager.UISTATE.GameRun;
			// Destroy only takes effect at the end of the frame, so the lines after it still run.
			Destroy(gameObject);
			Time.timeScale = 1.0f;
			UIManager.isClickButton = false;
		}else if(curButton == "Return"){
			StartCoroutine(Return());
		}else if(curButton == "Setting"){
			SetVoide();

		}else if(curButton == "Vibrate"){
			SetVibrate();
		}
	}

	void SetVoide(){
		if(UIManager.playMusic){
			UIManager.playMusic = false;
			UIManager.UIManagerScript.PlayMusic(-1);
			VoideSlashObj.SetActive(true);
		}else{
			UIManager.playMusic = true;
			UIManager.UIManagerScript.PlayMusic(-1);
			VoideSlashObj.SetActive(false);
		}
	}
	
	void SetVibrate(){
		if(UIManager.playVibrate){
			UIManager.playVibrate = false;
			VibrateSlashObj.SetActive(true);
		}else{
			UIManager.playVibrate = true;
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				Handheld.Vibrate();
			}
			VibrateSlashObj.SetActive(false);
		}
	}
	
	IEnumerator Restart(){
		// The scene name comes from the level ID plus one, e.g. ID 2 loads "GameScene03".
		async = Application.LoadLevelAsync("GameScene0" + (UIManager.curLevelID + 1));
		yield return async;
		// Runs only after the new scene has finished loading, so the old run UI stays until then.
		Destroy(UIManager.UIManagerScript.uiParent.FindChild("GameRun(Clone)").gameObject);
		Destroy(gameObject);
		UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.GameRun);
		PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireLevel = 0;
		Time.timeScale = 1.0f;
		UIManager.isClickButton = false;
	}

	IEnumerator Return(){
		async = Application.LoadLevelAsync("Null");
		yield return async;
		Destroy(UIManager.UIManagerScript.uiParent.FindChild("GameRun(Clone)").gameObject);
		Destroy(gameObject);
		UIManager.uiAnimaObj.SetActiveRecursively(true);
		UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.SelectPlane);
		Time.timeScale = 1.0f;
		UIManager.isClickButton = false;
	}
}
