/*
 * Main menu. Start sets the lighting and music, finds the shared UI animation object, enables the
 * button tweens and plays a glass-breaking intro with input locked. Buttons arrive as the names
 * "1" to "8". Those that leave the menu lock input and toggle the tweens, and AnimaFinish then
 * opens the chosen screen and destroys the menu. Settings, quit, more games and music act at once.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour 
{
	public UITweener[] anima;
	public GameObject SetGroupObj;
	public GameObject VoideSlashObj;
	public GameObject StartGameObj;
	public GameObject[] GlassBroken;
	
	public AudioClip jiqiang;

	string curButton;
	bool chackAnima;
	Animation uiAnima;
	public GameObject MoreGameButtonObj;

	void Start()
	{
		RenderSettings.ambientLight = new Color(0.64f, 0.64f, 0.64f, 1.0f);
		UIManager.UIManagerScript.PlayMusic(0);

		//获取游戏动画机
		if(UIManager.uiAnimaObj == null)
		{
			UIManager.uiAnimaObj = GameObject.FindGameObjectWithTag("UIAnimaTag");
		}
		uiAnima = UIManager.uiAnimaObj.GetComponent<Animation>();

		//按键动画播放开启
		for(int i = 0; i < anima.Length; i++)
		{
			anima[i].enabled = true;
		}
		
		SetVoideSlash();
		
		// Stays locked until AnimaFinish runs. The intro coroutine never unlocks input.
		UIManager.isClickButton = true;
		StartCoroutine(StartGlassBroken());
	}
	
	void Update()
	{
		//检测手机Android返回按键
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			ButtonMessage("6");
		}
	}
	//设置语音开关
	void SetVoideSlash()
	{
		if(UIManager.playMusic)
		{
			VoideSlashObj.SetActive(false);
		}
		else
		{
			VoideSlashObj.SetActive(true);
		}
	}

	//通知按键播放动画
	public void ChangeAnima()
	{
		UIManager.UIManagerScript.uiState = UIManager.UISTATE.MainMenu;
		for(int i = 0; i < anima.Length-1; i++)
		{
			anima[i].Toggle();
		}
	}

	//动画播放结束回馈
	void AnimaFinish(string name)
	{
		if(name == "2" || name == "6")
		{
			return;
		}

		switch(curButton)
		{
		//进入选择机型动画
		case "1":
			StartCoroutine(GoToSelectPlane());
			break;
		//成就按键动画播放结束-出现内部界面
		case "3":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.GameAchievement);
			Destroy(gameObject);
			break;
		//关于按键动画播放结束-出现关于页面
		case "4":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.About);
			Destroy(gameObject);
			break;
		//操作指南按键动画结束播放-出现操作指南页面
		case "5":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.Help);
			Destroy(gameObject);
			break;
		}
		curButton = string.Empty;
		UIManager.isClickButton = false;
	}
	
	void ButtonMessage(string name)
	{
		//动画播放中不执行按键响应
		if(UIManager.isClickButton)
		{
			return;
		}
		curButton = name;
		if(curButton == "2")
		{
			//判断场景中‘更多游戏’按键是否开启
			if(!MoreGameButtonObj.activeSelf && PaymentUnityDemo.HaveMoreGame())
			{
				MoreGameButtonObj.SetActive(true);
			}
			//按键”设置”点击-是否出现设置厂
			if(SetGroupObj.activeSelf)
			{
				SetGroupObj.SetActive(false);
			}
			else
			{
				SetGroupObj.SetActive(true);
			}
		}
		//按键”开始游戏”点击-播放动画
		else if(curButton == "1")
		{
			UIManager.isClickButton = true;
			StartCoroutine(SetStartButton());
			for(int i = 0; i < anima.Length; i++)
			{
				anima[i].Toggle();
			}
		}
		//按键”成就”点击-播放动画
		else if(curButton == "3")
		{
			UIManager.isClickButton = true;
			for(int i = 0; i < anima.Length; i++)
			{
				anima[i].Toggle();
			}
		}
		//按键”关于”点击-播放动画
		else if(curButton == "4")
		{
			UIManager.isClickButton = true;
			// "4" and "5" also close the settings group. "1" and "3" leave it as it is.
			SetGroupObj.SetActive(false);
			for(int i = 0; i < anima.Length; i++)
			{
				anima[i].Toggle();
			}
		}
		//按键”帮助”点击-播放动画
		else if(curButton == "5")
		{
			UIManager.isClickButton = true;
			SetGroupObj.SetActive(false);
			for(int i = 0; i < anima.Length; i++)
			{
				anima[i].Toggle();
			}
		}
		//按键”退出游戏”点击-退出游戏
		else if(curButton == "6")
		{
			UIManager.UIManagerScript.QuitGame();
		}
		//按键”更多游戏”点击-进入”更多游戏”
		else if(curButton == "7")
		{
			PaymentUnityDemo.MoreGame();
		}
		//按键”音乐”点击-切换音乐播放状态
		else if(curButton == "8")
		{
			SetVoide();
		}
	}
	//延迟开始
	IEnumerator SetStartButton()
	{
		yield return new WaitForSeconds(0.5f);
		StartGameObj.SetActive(false);
	}
	
	//语音设置
	void SetVoide()
	{
		if(UIManager.playMusic)
		{
			UIManager.playMusic = false;
			UIManager.UIManagerScript.PlayMusic(-1);
			VoideSlashObj.SetActive(true);
		}
		else
		{
			UIManager.playMusic = true;
			UIManager.UIManagerScript.PlayMusic(-1);
			VoideSlashObj.SetActive(false);
		}
	}

	//进入选择机型
	IEnumerator GoToSelectPlane()
	{
		// When isGameBegin is set, the "MainMenu" clip cross-fades in first and has three seconds
		// before the loop clip takes over.
		if(UIManager.isGameBegin)
		{
			uiAnima.CrossFade("MainMenu", 0.5f);
			yield return new WaitForSeconds(3);
		}
		//播放大厅动画
		uiAnima.CrossFade("MainMenuLoop");
		yield return new WaitForSeconds(0.01f);
		UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.SelectPlane);
		Destroy(gameObject);
	}
	
	//播放屏幕碎裂效果
	IEnumerator StartGlassBroken()
	{
		int i = 0;
		while(i < 5)
		{
			yield return new WaitForSeconds(0.2f);
			Instantiate(GlassBroken[0], new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.9f, 0.9f), 0), Quaternion.identity);
			UIManager.PlaySound(jiqiang, 1);
			yield return new WaitForSeconds(0.2f);
			Instantiate(GlassBroken[1], new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.3f, 0.3f), 0), Quaternion.identity);
			UIManager.PlaySound(jiqiang, 1);
			i++;
		}
	}
}
