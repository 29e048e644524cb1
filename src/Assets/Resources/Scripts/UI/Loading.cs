/*
 * Loading screen shown between the menu and a level. Start offers a gift or a plane purchase,
 * waits one second, then loads the next level's scene, or the "Null" scene past level index 9.
 * When loading ends, time is paused with timeScale 0 and the start and buy objects appear. The
 * "Start" button then resumes play or returns to the main menu. Update spins the loader and steps
 * the particle system by hand while time is paused.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	public Transform load;
	/// <summary>
	/// Static, so every script sees whether the current load has finished.
	/// </summary>
	public static bool loadSucceed;
	public GameObject startObj;
	public GameObject[] BuyObjs;
	public GameObject GiftObj;
	public GameObject PlaneObj;
	public ParticleSystem ps;
	
	public static Loading loadingScript;
	
	float upTime;

	AsyncOperation async;

	IEnumerator Start ()
	{
		//设置该类静态实例
		loadingScript = this;
	
		//Loading材质播放所需
		upTime = Time.realtimeSinceStartup;
	
		//判断是否显示购买项
		HideOrActive();
	
		NGUITools.SetActive(startObj, false);
	
		//初始化
		UIManager.UIFocus = string.Empty;
		loadSucceed = false;
	
		yield return new WaitForSeconds(1);
		// Input is unlocked only after the one-second delay.
		UIManager.isClickButton = false;

		// curLevelID 8 loads "GameScene09". Any curLevelID of 9 or more takes the "Null" path
		// instead.
		if(UIManager.curLevelID + 1 > 9)
		{
			StartCoroutine(Return());
		}
		else
		{
			StartCoroutine(Load());
		}
	}
	
	//Button按键触发事件
	void ButtonMessage (string name)
	{
		switch(name)
		{
		case "Start":
			if(UIManager.UIFocus == string.Empty && loadSucceed)
			{
				loadSucceed = false;
			
				if(UIManager.curLevelID + 1 > 9)
				{
					Destroy(gameObject);
					UIManager.uiAnimaObj.SetActive(true);
					Transform cameraTran = GameObject.FindGameObjectWithTag("uiAnimaCameraTag").transform;
					cameraTran.position = new Vector3(-342.4666f, -303.0403f, -1037.841f);
					cameraTran.rotation = Quaternion.Euler(334.1082f, 9.640488f, 4.180994f);
					UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.MainMenu);
				}
				else
				{
					UIManager.UIManagerScript.Init();
					loadSucceed = false;
					Destroy(gameObject);		
					UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.GameRun);
				}
			
				Time.timeScale = 1;
				UIManager.stopMove = false;
			}
			break;
		case "Buy":
			PaymentUnityDemo.Buy(9, gameObject, "BuyPlaneLast");
			break;
		}
	}
	
	//购买无敌机，显示游戏礼包
	void BuyPlaneLast(string result)
	{
		if(result == "Positive")
		{
			UIManager.UIFocus = string.Empty;
			SelectPlane.curPlane = 3;
			PCManager.PCManagerScript.currentPC = SelectPlane.curPlane;
			UIManager.ChangeAchievement(4);
			UIManager.planeUnlock[SelectPlane.curPlane] = 1;
			UIManager.UIManagerScript.SaveData();	
			
			GiftObj.SetActive(true);
			PlaneObj.SetActive(false);
		}
	}
	
	void Update () {
		
		//Loading材质运行
		if(!loadSucceed)
		{
			load.Rotate(-Vector3.forward * Time.deltaTime * 500.0f);
		}
		// While paused, the particle system is advanced by the real time since the last frame, and
		// upTime tracks that frame time.
		if(Time.timeScale == 0)
		{
			ps.Simulate(Time.realtimeSinceStartup - upTime, true, false);
			upTime = Time.realtimeSinceStartup;
		}
	}
	
	/// <summary>
	/// The plane offer appears only after level ID 2 and while plane 3 is still locked.
	/// </summary>
	void HideOrActive()
	{
		//判断是否显示无敌机
		if(UIManager.curLevelID > 2 && UIManager.planeUnlock[3] == 0)
		{
			GiftObj.SetActive(false);
			PlaneObj.SetActive(true);
		}
		else
		{
			GiftObj.SetActive(true);
			PlaneObj.SetActive(false);
		}
	}
	
	IEnumerator Load()
	{
		async = Application.LoadLevelAsync("GameScene0" + (UIManager.curLevelID + 1));
		yield return async;
	
		loadSucceed = true;
		// The loaded level stays frozen until "Start" sets timeScale back to 1.
		Time.timeScale = 0;
		BuyObjs[0].SetActive(true);
		BuyObjs[1].SetActive(true);
		NGUITools.SetActive(startObj, true);
	}
	
	IEnumerator Return()
	{
		async = Application.LoadLevelAsync("Null");
		yield return async;	
		
		loadSucceed = true;
		Time.timeScale = 0;
		BuyObjs[0].SetActive(true);
		BuyObjs[1].SetActive(true);
		NGUITools.SetActive(startObj, true);
	}
}
