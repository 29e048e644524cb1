/*
 * Runs the level-complete screen. Start adds this run's temporary score and gold to the saved
 * totals, unlocks the next level, marks finished missions, rates stars and saves.
 * UIManager.isClickButton stays set while the entry tweens play. When AnimaFinish runs afterwards,
 * it releases input, starts the looping audio and sets IsFinish, so Update begins counting the
 * score and gold labels up. ChangeEnemy counts the kill labels up toward UIManager.enemyNum once
 * input is free. The Return and Next buttons load the "Null" scene, remove the game UI and switch
 * the menu state.
 */
using UnityEngine;
using System.Collections;

public class GameWin : IgnoreTimeScale
{
	public LevelMission[] levelMission;
	public GameObject[] StarsObj;
	public UITweener[] tween;
	public UILabel curScoreLabel;
	public UILabel curGoldLabel;
	public UILabel scoreLabel;
	public UILabel goldLabel;
	public UISprite[] enemySprite;
	public UISprite[] xSprite;
	public UILabel[] enemeLabel;

	public AudioClip clip;

	string curButton;
	
	//打击统计动画
	int curScore;
	int curGold;
	int TotleScore;
	int TotleGold;
	int curLevelID;
	/// <summary>
	/// Each counter pairs a time accumulator with a step value. A label advances one step only when
	/// its accumulator passes 1.
	/// </summary>
	float curScoreTime;
	//变化值
	int a;
	float totleScoreTime;
	//变化值
	int b;
	float curGoldTime;
	//变化值
	int c;
	float totleGoldTime;
	//变化值
	int d;
	//当前获得星星数
	int curLevelStars;
	
	//击败敌机动画
	int[] curEnemyNum = new int[6];
	float t;
	
	/// <summary>
	/// Set by AnimaFinish and cleared by AddScore or AddGold once both totals have reached their
	/// targets.
	/// </summary>
	bool IsFinish;
	
	//场景预加载
	AsyncOperation async;

	void Start()
	{
		curLevelID = UIManager.curLevelID;
		UIManager.UIManagerScript.PlayMusic(4);
		// Facility progress moves on only from level ID 7 upward, and only when the difficulty
		// just played equals the current value. For example, gameFacilityValue 1 with
		// FacilityValue 1 becomes 2.
		if(curLevelID >= 7)
		{
			if(UIManager.gameFacilityValue == 1 && UIManager.FacilityValue == 1)
			{
				UIManager.FacilityValue = 2;
			}
			else if(UIManager.gameFacilityValue == 2 && UIManager.FacilityValue == 2)
			{
				UIManager.FacilityValue = 3;
			}
		}
		
		curGoldLabel.text = "0";
		curScoreLabel.text = "0";
		
		// These labels show the totals from before this run's gains are added below. They keep
		// those values until the total counters overwrite them.
		scoreLabel.text = UIManager.score.ToString();
		goldLabel.text = UIManager.golds.ToString();
		
		curButton = "init";
		UIManager.isClickButton = true;
		for(int i = 0; i < tween.Length; i++)
		{
			tween[i].Toggle();
		}
		
		// Index curLevelID + 1 must exist in levelUnlock, so the last level's entry needs a spare
		// slot after it.
		UIManager.levelUnlock[UIManager.curLevelID + 1] = 1;
		// Gains are added once, here. The mission checks and star rating below still read the
		// temporary values, not the new totals.
		UIManager.golds += UIManager.goldsTemp;
		UIManager.score += UIManager.scoreTemp;
		
		if(UIManager.score >= 200000)
		{
			UIManager.ChangeAchievement(6);
		}
		
		// Unity runs SetStars up to its first yield at once, so LevelStars is already updated when
		// SaveData runs below.
		StartCoroutine(SetStars());
		SetLevelMissionData();

		UIManager.UIManagerScript.SaveData();
	}
	
	void Update()
	{
		ChangeEnemy();
		if(IsFinish)
		{
			AddScore();
			AddGold();
		}
	
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			ButtonMessage("Return");
		}
	}
	
	//判断任务完成情况
	public void SetLevelMissionData()
	{
		for(int i = 0; i < 4; i++)
		{
			MissionType temp = levelMission[curLevelID].missionList[i].missionType;
			int Num = levelMission[curLevelID].missionList[i].MissionNumber;
			
			if(temp == MissionType.Combo)
			{
				if(UIManager.MaxComboPoint > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.HardScoreMore)
			{
				if(UIManager.gameFacilityValue == 2 && UIManager.scoreTemp > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.ScoreMore)
			{
				if(UIManager.scoreTemp > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.ScoreLess)
			{
				if(UIManager.scoreTemp < Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.HurtLess)
			{
				if(UIManager.HurtNumber < Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.DestroyLandUnitsMore)
			{
				if(UIManager.enemyNum[2] + UIManager.enemyNum[3] > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.DestroyPlaneMore)
			{
				if(UIManager.enemyNum[0] + UIManager.enemyNum[1] > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.DestroyLargeAircraftMore)
			{
				if(UIManager.enemyNum[1] > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.DestroyBatteryMore)
			{
				if(UIManager.enemyNum[3] > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.DestroyBatteryLess)
			{
				if(UIManager.enemyNum[3] < Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.DestroyBoatMore)
			{
				if(UIManager.enemyNum[4] > Num)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
			else if(temp == MissionType.HardPass)
			{
				if(UIManager.gameFacilityValue == 2)
				{
					UIManager.LevelMissionList[curLevelID, i] = 1;
				}
			}
		}
	}
	
	//分数统计动画
	void AddScore()
	{
		//分数统计动画
		if(curScore != UIManager.scoreTemp)
		{
			curScoreTime += Time.deltaTime * UIManager.scoreTemp;
			if(curScoreTime > 1)
			{
				//分数变化值
				a = UIManager.scoreTemp / 10;
				if(a < 1)
					a = 1;
				curScore += a;
				if(curScore > UIManager.scoreTemp)
					curScore = UIManager.scoreTemp;
				curScoreTime = 0;
				curScoreLabel.text = curScore.ToString();
			}
		}
		
		//总分数统计动画
		if(TotleScore != UIManager.score)
		{
			// The rate shrinks as the gap closes. A gap of 15 at 60 fps adds 0.25 per frame, so
			// the total moves by 2 about every fourth frame.
			totleScoreTime += Time.deltaTime * (UIManager.score - TotleScore);
			if(totleScoreTime > 1)
			{
				//分数变化值
				b = (UIManager.score - TotleScore) / 10;
				if(b < 2)
					b = 2;
				TotleScore += b;
				if(TotleScore > UIManager.score)
					TotleScore = UIManager.score;
				totleScoreTime = 0;
				scoreLabel.text = TotleScore.ToString();
			}
		}
		else if(TotleGold == UIManager.golds)
		{
			IsFinish = false;
		}
	}
	
	//金币统计动画
	void AddGold()
	{
		//金币统计动画
		if(curGold != UIManager.goldsTemp)
		{
			curGoldTime += Time.deltaTime * UIManager.goldsTemp;
			if(curGoldTime > 1)
			{
				//金币变化值
				c = UIManager.goldsTemp / 10;
				if(c < 1)
					c = 1;
				curGold += c;
				if(curGold > UIManager.goldsTemp)
					curGold = UIManager.goldsTemp;
				curGoldTime = 0;
				curGoldLabel.text = curGold.ToString();
			}
		}
		
		//总金币统计动画
		if(TotleGold != UIManager.golds)
		{
			totleGoldTime += Time.deltaTime * (UIManager.golds - TotleGold);
			if(totleGoldTime > 1)
			{
				//金币变化值
				d = (UIManager.golds - TotleGold) / 10;
				if(d < 2)
					d = 2;
				TotleGold += d;
				if(TotleGold > UIManager.golds)
					TotleGold = UIManager.golds;
				totleGoldTime = 0;
				goldLabel.text = TotleGold.ToString();
			}
		}
		else if(TotleScore == UIManager.score)
		{
			IsFinish = false;
		}
	}
	
	//数值动画
	IEnumerator NumberAnimation()
	{
		// Waits two seconds, then writes the final totals straight to the labels.
		yield return new WaitForSeconds(2);
	
		scoreLabel.text = UIManager.score.ToString();
		goldLabel.text = UIManager.golds.ToString();
	}
	
	//评价动画
	IEnumerator SetStars()
	{
		//获取星星数
		curLevelStars = 1;
		if(UIManager.scoreTemp >= PCManager.PCManagerScript.star[UIManager.curLevelID].TwoStar)
		{
			curLevelStars = 2;
		}
		if(UIManager.scoreTemp >= PCManager.PCManagerScript.star[UIManager.curLevelID].ThreeStar)
		{
			curLevelStars = 3;
		}
		//保存星星获取情况
		if(UIManager.LevelStars[UIManager.curLevelID] < curLevelStars)
		{
			UIManager.LevelStars[UIManager.curLevelID] = curLevelStars;
			UIManager.UIManagerScript.SaveData();
		}
		//显示动画
		yield return new WaitForSeconds(0.5f);
		StarsObj[0].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		if(curLevelStars >= 2)
			StarsObj[1].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		if(curLevelStars == 3)
			StarsObj[2].SetActive(true);
	}
	
	//消灭敌机动画
	void ChangeEnemy()
	{
		if(!UIManager.isClickButton)
		{
			t += UpdateRealTimeDelta() * 8.0f;
			if(t > 0.05f)
			{
				t = 0;
				//更改敌机数目
				for(int i = 0; i < 6; i++)
				{
					if(curEnemyNum[i] < UIManager.enemyNum[i])
					{
						curEnemyNum[i]++;
					}
				}
			}
			
			//替换文本
			for(int i = 0; i < enemeLabel.Length; i++)
			{
				enemeLabel[i].text = curEnemyNum[i].ToString();
			}
			
			//当所有敌机击毁数目达到标准值时停止音效播放
			for(int i = 0; i < 6; i++)
			{
				if(curEnemyNum[i] < UIManager.enemyNum[i])
				{
					return;
				}
			}
			audio.Stop();
		}
	}
	
	//动画结束
	void AnimaFinish()
	{
		switch(curButton)
		{
		//初始动画结束
		case "init":
			if(UIManager.playMusic)
			{
				audio.Play();
			}
			UIManager.isClickButton = false;
			break;
		case "Return":
			break;
		case "Next":
			break;
		}
		IsFinish = true;
		curButton = string.Empty;
	}
	
	void OnDestroy()
	{
		// Restores normal time and unlocks input for whichever screen comes next.
		Time.timeScale = 1;
		UIManager.isClickButton = false;
	}
	
	//载入大厅
	IEnumerator Load()
	{
		async = Application.LoadLevelAsync("Null");
		yield return async;	
		Destroy(UIManager.UIManagerScript.uiParent.FindChild("GameRun(Clone)").gameObject);
		Destroy(gameObject);
		UIManager.uiAnimaObj.SetActive(true);
		Transform cameraTran = GameObject.FindGameObjectWithTag("uiAnimaCameraTag").transform;
		cameraTran.position = new Vector3(-342.4666f, -303.0403f, -1037.841f);
		cameraTran.rotation = Quaternion.Euler(334.1082f, 9.640488f, 4.180994f);
		UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.SelectPlane);
	}
	
	//返回大厅
	IEnumerator Return()
	{
		async = Application.LoadLevelAsync("Null");
		yield return async;	
		Destroy(UIManager.UIManagerScript.uiParent.FindChild("GameRun(Clone)").gameObject);
		Destroy(gameObject);
		UIManager.uiAnimaObj.SetActive(true);
		Transform cameraTran = GameObject.FindGameObjectWithTag("uiAnimaCameraTag").transform;
		cameraTran.position = new Vector3(-342.4666f, -303.0403f, -1037.841f);
		cameraTran.rotation = Quaternion.Euler(334.1082f, 9.640488f, 4.180994f);
		UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.MainMenu);
	}
	
	/// <summary>
	/// Ignored while input is locked. Otherwise it locks input, and the lock stays until OnDestroy
	/// clears it.
	/// </summary>
	void ButtonMessage(string name)
	{
		if(UIManager.isClickButton)
		{
			return;
		}
		curButton = name;
		
		UIManager.isClickButton = true;
		switch(name)
		{
		case "Return":
			audio.Stop();
			curGold = 0;
			curScore = 0;
			StartCoroutine(Return());
			break;
		case "Next":
			audio.Stop();
			curGold = 0;
			curScore = 0;
			StartCoroutine(Load());
			break;
		}
	}
	
	/// <summary>
	/// Plays the clip only when music is switched on.
	/// </summary>
	void PlayAudio()
	{
		if(UIManager.playMusic)
		{
			NGUITools.PlaySound(clip);
		}
	}
}
