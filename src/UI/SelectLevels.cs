/*
 * Level-select screen. Start picks the last unlocked level, centres the viewport camera on its
 * grid entry, marks locked models, then runs the "init" branch to hide the plane-select scene.
 * Each frame it rewrites the mission or ranking text for UIManager.curLevelID, moves the bobbing
 * arrows, and shows Confirm only for unlocked levels. Button messages change difficulty, go back
 * to plane select, or confirm. Confirm resets per-run counters in UIManager and PCManager and
 * switches the UI to Loading.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;
public class SelectLevels : MonoBehaviour {
	//关卡名和对应的任务表
	string[] LevelNames = new string[]{"本关任务", "无尽排名"};
	/// <summary>
	/// Indexed [mission, level]: four mission rows for each of the eight levels 0–7.
	/// </summary>
	string[,] LevelMissionString = new string[4,8]{
		{"最高连击超过1000", "最高连击超过1000", "最高连击超过1500", "最高连击超过1500", "最高连击超过1800", "最高连击超过1800", "最高连击超过2000", "最高连击超过2000"},
		{"分数超过8000", "无伤通关", "分数超过10000", "无伤通关", "分数超过13000", "摧毁地面单位超过35", "无伤通关", "无伤通关"},
		{"通关时分数小于2000", "该局摧毁至少80架敌机", "摧毁所有地面单位", "摧毁所有大型敌机", "通关时没有摧毁炮台", "困难难度通关", "摧毁所有船只", "困难难度通关"},
		{"困难难度通关", "困难难度通关", "困难难度通关", "困难难度通关", "困难难度通关", "困难难度通关分数超过10000", "困难难度通关", "困难难度通关分数超过6000"}
	};

	string[] facilityName = new string[3]{"easy", "common", "hard"};
	float[] optionPos = new float[3]{50f, 0.0f, -50f};

	//各个关卡模型
	public GameObject[] LevelObjs;
	public GameObject Grid;
	public GameObject ViewUICamera;

	public UILabel LevelNameLabel;
	public UILabel[] LevelMissionLable;
	public UISprite[] facility;

	public GameObject MissionLabelObj;
	public GameObject ComingSoonObj;
	public GameObject ConfirmBtn;
	public UISprite ConfirmSprite;
	public BoxCollider ConfirmBox;

	public UISprite[] Points;
	public UISprite[] MissionDotsSprite;
	public GameObject GameFacilityObj;

	public GameObject DownSprite;
	public GameObject UpSprite;
	public GameObject ShuSprite;
	public GameObject DiXiaSprite;
	public Transform[] ArrowTFs;

	//选关界面的按钮
	string curButton;
	
	//地图场景
	GameObject selectPlane;

	int preLevel;
	int curLevel;
	/// <summary>
	/// t grows by 40 per second and p ping-pongs it between 0 and 25. Each arrow therefore slides
	/// 25 units out in 0.625 s and back in the same time.
	/// </summary>
	float t = 0;//控制箭头移动的速度
	float p;//控制箭头移动的距离


	int Hour;
	int Min;
	int Sec;

	void Start(){
		// When entry 8 of the unlock table is 1, achievement 1 is granted.
		if((int)UIManager.levelUnlock[8] == 1){
			UIManager.ChangeAchievement(1);
		}

		// Blocks ButtonMessage during setup; the "init" branch of AnimaFinish at the end of Start
		// clears the flag.
		UIManager.isClickButton = true;
		ViewUICamera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("UIManager").transform.FindChild("UI Root (2D)").FindChild("Camera").camera;
		SetCurLevelID();
		// The camera jumps straight to the grid child named by the level ID, and that entry starts
		// at full scale.
		ViewUICamera.transform.localPosition = Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localPosition;
		Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localScale = Vector3.one;
		RefreshPoint(UIManager.curLevelID);
		curButton = "init";
		levelChange();
		ChangeFacility();
		ChangeConfirm();
		AnimaFinish();
	}

	void Update(){
		ChangeLevelDes();
		ChangeConfirm();
		if(Input.GetKeyUp(KeyCode.Escape)){
			ButtonMessage("Return");
		}
	}

	//遍历关卡解锁表，获取当前关卡ID
	void SetCurLevelID(){
		// Stops at the first locked entry, so the current level is the one just before it. For
		// example, {1,1,0,…} gives 1; if every entry is unlocked, the result is Length − 1.
		int i = 0;
		for(i = 0; i < UIManager.levelUnlock.Length; i++){
			if((int)UIManager.levelUnlock[i] == 0){
				break;
			}
		}
		UIManager.curLevelID = i - 1;
	}

	void ChangeFacility(){
		// Levels above 7 force difficulty 1 and hide the selector. Otherwise the sprite at index
		// gameFacilityValue − 1 is lit, so value 1 lights the easy sprite.
		if(UIManager.curLevelID > 7){
			UIManager.gameFacilityValue = 1;
			GameFacilityObj.SetActive(false);
		}else{
			for(int i = 0; i < 3; i++){
				if(i == UIManager.gameFacilityValue - 1){
					facility[i].spriteName = "Light";
				}else{
					facility[i].spriteName = "Dark";
				}
			}
			GameFacilityObj.SetActive(true);

		}
	}

	void ChangeConfirm(){
		// Update also calls this every frame, so Confirm follows the unlock state of whichever
		// level is current.
		if((int)UIManager.levelUnlock[UIManager.curLevelID] == 0){
			ConfirmBtn.SetActive(false);
		}else{
			ConfirmBtn.SetActive(true);
		}
	}
	void NextLevel(){
		// IDs range from 0 to 9. Over 0.5 s the camera slides to the new entry, the old entry
		// shrinks to 0.8 and the new one grows to 1.
		if(UIManager.curLevelID < 9){
			UIManager.curLevelID ++;
			ChangeFacility();
			RefreshPoint(UIManager.curLevelID);
			TweenPosition.Begin(ViewUICamera, 0.5f, Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localPosition).method = UITweener.Method.EaseInOut;
			TweenScale.Begin(Grid.transform.FindChild((UIManager.curLevelID - 1).ToString()).gameObject, 0.5f, new Vector3(0.8f, 0.8f, 0.8f)).method = UITweener.Method.EaseInOut;
			TweenScale.Begin(Grid.transform.FindChild(UIManager.curLevelID.ToString()).gameObject, 0.5f, Vector3.one).method = UITweener.Method.EaseInOut;
		}
	}
	
	void PreLevel(){
		if(UIManager.curLevelID > 0){
			UIManager.curLevelID --;
			ChangeFacility();
			RefreshPoint(UIManager.curLevelID);
			TweenPosition.Begin(ViewUICamera, 0.5f, Grid.transform.FindChild(UIManager.curLevelID.ToString()).transform.localPosition).method = UITweener.Method.EaseInOut;
			TweenScale.Begin(Grid.transform.FindChild((UIManager.curLevelID + 1).ToString()).gameObject, 0.5f, new Vector3(0.8f, 0.8f, 0.8f)).method = UITweener.Method.EaseInOut;
			TweenScale.Begin(Grid.transform.FindChild(UIManager.curLevelID.ToString()).gameObject, 0.5f, Vector3.one).method = UITweener.Method.EaseInOut;
		}
	}
	
	
	/// <summary>
	/// Points is indexed by level ID, so it needs one entry per reachable level.
	/// </summary>
	void RefreshPoint(int curLevelID){
		for(int i = 0; i < Points.Length; i++){
			Points[i].spriteName = "blackPoint";
		}
		Points[curLevelID].spriteName = "lightPoint";
	}
	
	void PlayAnim01(){
		// Resetting before enabling makes each tween play again from its start.
		DownSprite.GetComponent<TweenScale>().Reset();
		UpSprite.GetComponent<TweenColor>().Reset();
		DownSprite.GetComponent<TweenScale>().enabled = true;
		UpSprite.GetComponent<TweenColor>().enabled = true;
	}
	
	void PlayAnim02(){
		ShuSprite.GetComponent<TweenPosition>().Reset();
		DiXiaSprite.GetComponent<TweenPosition>().Reset();
		ShuSprite.GetComponent<TweenPosition>().enabled = true;
		DiXiaSprite.GetComponent<TweenPosition>().enabled = true;
	}
	
	void levelChange(){
		for(int i = 0; i < LevelObjs.Length; i++){
			// A locked level shows its "lock" child; an unlocked one shows the child named by its
			// own index.
			if((int)UIManager.levelUnlock[i] == 0){
				LevelObjs[i].transform.FindChild("lock").gameObject.SetActive(true);
				LevelObjs[i].transform.FindChild(i.ToString()).gameObject.SetActive(false);
			}else{
				LevelObjs[i].transform.FindChild("lock").gameObject.SetActive(false);
				LevelObjs[i].transform.FindChild(i.ToString()).gameObject.SetActive(true);
			}
		}
	}

	#region 关卡描述

	void ChangeLevelDes(){
		t += Time.deltaTime * 40f;
		p = Mathf.PingPong(t, 25f);

		int CurLevelID = UIManager.curLevelID;
		// Level 8 shows the endless ranking, four times in seconds, formatted as hh:mm:ss. For
		// example, 3725 shows 01:02:05. Values of 216000 (60 hours) or more show 59:59:59.
		if(CurLevelID == 8){
			LevelNameLabel.text = LevelNames[1];
			MissionLabelObj.SetActive(true);
			ComingSoonObj.SetActive(false);
			for(int i = 0; i < 4; i++){
				if(UIManager.EndlessRank[i] < 216000){
					Hour = UIManager.EndlessRank[i]/3600;
					Min = UIManager.EndlessRank[i]/60%60;
					Sec = UIManager.EndlessRank[i]%60;
				}else{
					Hour = 59;
					Min = 59;
					Sec = 59;	
				}
				MissionDotsSprite[i].gameObject.SetActive(false);
				if(i == 0){
					LevelMissionLable[i].text = "第一名   ";
				}else if(i == 1){
					LevelMissionLable[i].text = "第二名   ";
				}else if(i == 2){
					LevelMissionLable[i].text = "第三名   ";
				}else if(i == 3){
					LevelMissionLable[i].text = "第四名   ";
				}
				LevelMissionLable[i].text += string.Format("{0:D2}", Hour) + ":" + string.Format("{0:D2}", Min) + ":" + string.Format("{0:D2}", Sec);
			}
		}else if(CurLevelID > 8){
			for(int i = 0; i < 4; i++){
				MissionDotsSprite[i].gameObject.SetActive(false);
			}
			MissionLabelObj.SetActive(false);
			ComingSoonObj.SetActive(true);
		}else{
			LevelNameLabel.text = LevelNames[0];
			MissionLabelObj.SetActive(true);
			ComingSoonObj.SetActive(false);
			for(int i = 0; i < 4; i++){
				LevelMissionLable[i].text = LevelMissionString[i, CurLevelID];
				MissionDotsSprite[i].gameObject.SetActive(true);
				// This table is indexed [level, mission], the reverse order of LevelMissionString.
				// A nonzero entry lights the mission's dot.
				if(UIManager.LevelMissionList[CurLevelID, i] == 0){
					MissionDotsSprite[i].spriteName = "blackPoint";
				}else{
					MissionDotsSprite[i].spriteName = "lightPoint";
				}
			}
		}

		// The first level hides the left arrow and the last hides the right; each visible arrow
		// bobs outward by p.
		if(CurLevelID == 0){
			ArrowTFs[0].gameObject.SetActive(false);
			ArrowTFs[0].localPosition = Vector3.zero;
			ArrowTFs[1].localPosition = new Vector3(p,0f,0);
		}else if(CurLevelID == 9){
			ArrowTFs[1].gameObject.SetActive(false);
			ArrowTFs[1].localPosition = Vector3.zero;
			ArrowTFs[0].localPosition = new Vector3(-p,0f,0);
		}else{
			ArrowTFs[0].gameObject.SetActive(true);
			ArrowTFs[0].localPosition = new Vector3(-p,0f,0);
			ArrowTFs[1].gameObject.SetActive(true);
			ArrowTFs[1].localPosition = new Vector3(p,0f,0);
		}
	}

	#endregion
	void AnimaFinish(){
		switch (curButton){
		case "init":
			// selectPlane is cached before it is deactivated, because FindGameObjectWithTag does
			// not find inactive objects. Return and Confirm use this reference later.
			selectPlane = GameObject.FindGameObjectWithTag("SelectPlaneTag");
			UIManager.uiAnimaObj.SetActive(false);
			selectPlane.SetActive(false);
			UIManager.isClickButton = false;
			break;
		case "Return":
			Destroy(GameObject.FindGameObjectWithTag("Control"));
			Destroy(GameObject.FindGameObjectWithTag("Levels"));
			Destroy(gameObject);
			UIManager.isClickButton = false;
			break;
		case "Confirm":
			Destroy(gameObject);
			UIManager.isClickButton = false;
			break;
		default:
			break;
		}
		curButton = string.Empty;
	}

	void ButtonMessage(string name){
		if(UIManager.isClickButton) return;
		curButton = name;
		if(curButton == "Return"){
			// Restores plane-select state, ambient light and objects, then AnimaFinish destroys
			// the tagged Control and Levels objects and this panel.
			UIManager.UIManagerScript.uiState = UIManager.UISTATE.SelectPlane;
			RenderSettings.ambientLight = new Color(0.64f, 0.64f, 0.64f);
			UIManager.isClickButton = true;
			UIManager.uiAnimaObj.SetActive(true);
			selectPlane.SetActive(true);
			AnimaFinish();
		}else if(curButton == "Confirm"){
			// The plane-select scene is destroyed before the per-run data is reset and the UI
			// switches to Loading.
			Destroy(selectPlane);
			SetData();
			if(UIManager.UIManagerScript.curGiftObj){
				Destroy(UIManager.UIManagerScript.curGiftObj.gameObject);
			}

			UIManager.isClickButton = true;
			UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.Loading);
			AnimaFinish();
		}else if(curButton == "Easy"){
			UIManager.gameFacilityValue = 1;
			ChangeFacility();
		}else if(curButton == "Normal"){
			// Normal needs FacilityValue of at least 2 and Hard at least 3. Otherwise a message is
			// shown and the difficulty stays unchanged.
			if(UIManager.FacilityValue >= 2){
				UIManager.gameFacilityValue = 2;
				ChangeFacility();
			}else{
				UIManager.SetMessage("第八关简单难度通\n关后开启");
			}
		}else if(curButton == "Hard"){
			if(UIManager.FacilityValue >= 3){
				UIManager.gameFacilityValue = 3;
				ChangeFacility();
			}else{
				UIManager.SetMessage("第八关普通难度通\n关后开启");
			}
		}else{
			preLevel = UIManager.curLevelID;
			if(preLevel != UIManager.curLevelID){
				ChangeConfirm();
			}
		}
	}
	
	/// <summary>
	/// Clears score, gold, combo and counter values left from any previous run and resets the fire
	/// level to its initial value. Life is raised to at least 2 but never lowered.
	/// </summary>
	void SetData(){
		//判断是否胜利
		UIManager.IsGameWin = false;
		PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireLevel = PCManager.PCManagerScript.GetInitialFire();
		//连击点
		UIManager.comboPoint = 0;
		UIManager.MaxComboPoint = 0;
		//金币，分数
		UIManager.goldsTemp = 0;
		UIManager.scoreTemp = 0;
		//气球
		UIManager.Fire1Number = 0;
		//地面单位
		UIManager.HurtNumber = 0;
		if(PCManager.life < 2){
			PCManager.life = 2;
		}
		
	}
}
