/*
 * Keeps the game's shared state in static fields and runs the menu flow from one persistent
 * instance. Awake publishes that instance as UIManagerScript, keeps it across scene loads and
 * opens the main menu; Start then loads saved progress with GetData and reads SDKAffirm.txt from
 * streaming assets. UpdateMenu instantiates the prefab indexed by the UISTATE value, so
 * currentMenu must follow the enum's order. Gold, achievements and unlocks change through the
 * static helpers, and SaveData writes them to PlayerPrefs under the same keys GetData reads.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Each value's integer indexes currentMenu in UpdateMenu: WaitStart is 0, MainMenu 1 and
	/// GameAchievement 13, so inserting or reordering members changes which prefab opens.
	/// </summary>
	public enum UISTATE
	{
		WaitStart,
		MainMenu,
		SelectPlane,
		SelectLevels,
		Loading,
		GameRun,
		GamePause,
		GameSetting,
		GameWin,
		GameFail,
		GameShop,
		Help,
		About,
		GameAchievement,
	}

	public enum QUALITYSTATE
	{
		LOW,
		HiGH,
	}

	static public int curLevelID = 0;
	static public GameObject uiAnimaObj = null;

	static public UIManager UIManagerScript = null;

	/// <summary>
	/// Shared input lock: menu panels set it while their tweens play and ignore button messages
	/// while it is true.
	/// </summary>
	static public bool isClickButton = false;
	static public string UIFocus = string.Empty;

	[HideInInspector]
	public Transform npcTanks;
	[HideInInspector]
	public Transform npcPlanes;

	/// <summary>
	/// Holds the saved LastSelectPlane plus one, so GetData's default of -1 becomes 0.
	/// </summary>
	static public int LastSelectPlanePlusOne = 0;

	static public int intFirstInstall = 1;
	static public int IntTeach = 0;
	static public bool IsTeach = false;

	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt golds = 0;
	static public int score = 0;

	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt goldsTemp = 0;
	static public int scoreTemp = 0;

	static public int Fire1Number = 0;
	static public bool stopMove = false;

	static public int HurtNumber = 0;

	public Transform giftObj;
	[HideInInspector]
	public Transform curGiftObj;
	static public int giftTime = 0;
	static public int getGiftIndex = 0;
	/// <summary>
	/// Seconds accumulated toward the next giftTime decrement in Update.
	/// </summary>
	private float giftT = 0;
	static public float GameRunStartTime = 0;
	static public int EndlessTime = 0;

	static public string MessageString = string.Empty;
	public GameObject MessagePanelObj;
	static public GameObject MessagePanelObjStatic;

	static public int hitEnemyNum = 0;
	static public bool bossOver = false;
	static public int ScreenNpcNum = 0;
	static public Transform[] npcBoss = new Transform[0];

	static public bool IsGameWin = false;

	static public int skillPropType;

	static public string SDKAffirm;

	static public int[] EndlessRank = new int [4];
    static public int h = 45;
	static public int comboPoint = 0;
	static public int MaxComboPoint = 0;

	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] planeUnlock = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[4];
	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] levelUnlock = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[10];

	static public int[] LevelStars = new int[10];

	static public bool playMusic = true;
	static public bool playVibrate = true;
	static public int gameFacilityValue = 1;
	static public int FacilityValue = 1;

	static public bool isGameBegin = true;
	static public bool isCameraShake = false;
	static public bool isGameRunUIShake = false;

	static public int GameQuality = 0;
	static public int[] enemyNum = new int [6];
	static public int[,] LevelMissionList = new int [8, 4];
	static public int[] getGiftTime = new int []{70, 150, 400};
    static public int[] getGiftCoins = new int[] { 100, 600, 1500 };
	/// <summary>
	/// One flag per achievement, where 0 is locked and 1 unlocked; ChangeAchievement sets each flag
	/// only once.
	/// </summary>
	static public int[] GameAchievement = new int[8];

	static public int openAllLevels = 1;

	/// <summary>
	/// These starting counts also serve as GetData's defaults when nothing has been saved.
	/// </summary>
	static public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] skillNum = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]{2, 2, 2};
	public AudioClip[] music;
	static public bool isGameFail = false;

	public Transform winTipPrefab;
	private Transform winTipObj;

	/// <summary>
	/// Message for each achievement, indexed like GameAchievement and shown by ChangeAchievement.
	/// </summary>
	static private string[] AchievementTip = new string []
	{
		"恭喜获得新兵报到成就，获得1000金币",
		"恭喜获得救世主成就，获得1000金币",
		"恭喜获得第一滴血成就，获得1000金币",
		"恭喜获得重生成就，获得1000金币",
		"恭喜获得充值成就，获得1000金币",
		"恭喜获得破坏之王成就，获得1000金币",
		"恭喜获得空中霸主成就，获得1000金币",
		"恭喜获得传奇机械成就，获得1000金币"
	};

	void Awake() 
	{
		// Copies the inspector reference so the static SetMessage can reach the panel.
		MessagePanelObjStatic = MessagePanelObj;

        // systemMemorySize is reported in megabytes, so more than 600 MB selects quality 1.
        if (SystemInfo.systemMemorySize > 600)
        {
            GameQuality = 1;
        }

		UIManagerScript = this;
		
		DontDestroyOnLoad (this.gameObject);

		UIManagerScript.UpdateMenu (UISTATE.MainMenu);
	}

	private void ConfirmMessage (string result)
	{
		// Only a "Positive" result changes anything; any other result leaves the setting unsaved.
		if (result == "Positive")
		{
            UIManager.openAllLevels = 1;
			UIManagerScript.SaveData ();
		}
	}

	/// <summary>
	/// UIFocus is cleared for every result. A "Positive" result grants the pack chosen by
	/// skillPropType plus achievement 4, then saves. Type 4 adds 10 to skills 0 and 1 and 5 lives;
	/// type 2 adds 5 lives only; any other value adds 10 to skillNum at that index, so it must be 0
	/// or 1.
	/// </summary>
	private void SkillMessage(string result)
	{
		UIFocus = string.Empty;
		if (result == "Positive") 
		{
            UIManager.ChangeAchievement(4);
			if (skillPropType == 4)
			{
                // Checked before the counts rise, since skillNum[1] can no longer be below 1 after
                // adding 10.
                if ((int)skillNum[1] < 1)
                {
                    PCManager.PCManagerScript.InsShield();
                }

				skillNum[0] += 10;
				skillNum[1] += 10;
				PCManager.life += 5;
			}
			else if (skillPropType == 2)
			{
				PCManager.life += 5;
			}
			else
			{
				skillNum[skillPropType] += 10;
			}

            SaveData();
		}
	}
	
	private IEnumerator Start () 
	{
		GetData ();

		string url;
		if (Application.platform == RuntimePlatform.Android)
		{
			url = Application.streamingAssetsPath + "/SDKAffirm.txt";
		}
		else
		{
			url = "file://" + Application.streamingAssetsPath + "/SDKAffirm.txt";
		}
		
		WWW www = new WWW(url);
		yield return www;

        // On a read error SDKAffirm keeps its previous value, null at startup.
        if (www.error == null)
        {
            SDKAffirm = www.text;
        }
	}

	/// <summary>
	/// Unlocks an achievement once: a repeat call for an unlocked index does nothing, so its 1000
	/// gold is granted a single time. Nothing is saved here.
	/// </summary>
	static public void ChangeAchievement(int i)
	{
		if (GameAchievement[i] == 0)
		{
			GameAchievement[i] = 1;

            SetMessage(AchievementTip[i]);

			AddGold(1000);
		}
	}

	/// <summary>
	/// Keeps at most one gift instance; a new one is created only after curGiftObj is destroyed and
	/// compares equal to null. depth becomes its local z.
	/// </summary>
	public void InsGift(float depth)
	{
		if (curGiftObj == null)
		{
			curGiftObj = Instantiate(giftObj) as Transform;
			curGiftObj.parent = uiParent;
			curGiftObj.localPosition = new Vector3(0, 0, depth);
			curGiftObj.localScale = Vector3.one;
		}
	}

    public Transform texEffectsParent;
    /// <summary>
    /// Counts giftTime down by one every 2 seconds, so a giftTime of 3 reaches 0 after about 6
    /// seconds. CanDestroy, set by a win in GameOver, removes the first object tagged NpcCreat once
    /// and then resets.
    /// </summary>
    void Update()
    {
        if (giftTime > 0)
        {
            giftT += Time.deltaTime;
            if (giftT > 2.0f)
            {
                giftT = 0;
                giftTime--;
            }
        }
        if (CanDestroy)
        {
            GameObject creat = GameObject.FindGameObjectWithTag("NpcCreat");
            if (creat != null)
                Destroy(creat);
            CanDestroy = false;
        }
    }

	bool CanDestroy = false;

	public UIMenu[] currentMenu;
	public Transform uiParent;

	[HideInInspector]
	public Camera gameCamera;

	[HideInInspector]
	public Transform gameCameraTrans;
	public Camera uiCamera;
	[HideInInspector]
	public Transform control;

	[HideInInspector]
	public Control controlScript;
	
	public UISTATE uiState;
	[HideInInspector]
	public UISTATE preUIState;

	/// <summary>
	/// Resets per-run counters and caches scene objects found by tag, then puts the player in its
	/// birth state. It needs the game scene loaded, because a missing tag returns null and reading
	/// its transform throws.
	/// </summary>
	public void Init()
	{
		ScreenNpcNum = 0;
		bossOver = false;

		npcBoss = null;
		npcBoss = new Transform[0];

        for (int i = 0; i < enemyNum.Length; i++ )
            enemyNum[i] = 0;
		UIManagerScript.gameCamera = Camera.main;
		UIManagerScript.gameCameraTrans = UIManagerScript.gameCamera.transform;
		UIManagerScript.control = GameObject.FindGameObjectWithTag ("Control").transform;
		UIManagerScript.controlScript = UIManagerScript.control.GetComponent<Control> ();
		UIManagerScript.npcPlanes = GameObject.FindGameObjectWithTag("PlaneTag").transform;
		UIManagerScript.npcTanks = GameObject.FindGameObjectWithTag("TankTag").transform;

		PCManager.PCManagerScript.pcState = PCManager.PCSTATE.birth;
	}
	
    /// <summary>
    /// Track 4 plays once and every other track loops. An index of -1 keeps the current clip. With
    /// music off the clip is still assigned and stopped, so a later call with music on can resume
    /// it.
    /// </summary>
    public void PlayMusic(int index)
    {
	    if (index == 4)
	    {
		    audio.loop = false;
	    }
	    else
	    {
		    audio.loop = true;
	    }

	    if (playMusic)
	    {
		    if (index != -1)
		    {
			    audio.clip = music[index];
		    }
		    if (!audio.isPlaying)
		    {
			    audio.Play();
		    }
	    }
	    else
	    {
		    if (index != -1)
		    {
			    audio.clip = music[index];
		    }
		    audio.Stop ();
	    }
    }
	
	/// <summary>
	/// playMusic gates sound effects as well as music.
	/// </summary>
	static public void PlaySound (AudioClip clip, float volume)
	{
		if (playMusic)
		{
            NGUITools.PlaySound (clip, volume);
		}
	}
	
	/// <summary>
	/// Builds the per-run score in scoreTemp, separate from the saved score.
	/// </summary>
	static public void AddScore (int score)
	{
		scoreTemp += score;
	}
	
	static public void AddGold (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Gold)
	{
		golds += Gold;
	}

	static public void AddGoldTemp (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Gold)
	{
		goldsTemp += Gold;
	}

	/// <summary>
	/// hitEnemyNum persists across sessions, and reaching 100000 hits unlocks achievement 5. id
	/// indexes enemyNum, so it must be below 6.
	/// </summary>
	static public void AddEnemy (int id)
	{
		hitEnemyNum++;
		if (hitEnemyNum >= 100000)
		{
			ChangeAchievement(5);
		}
		enemyNum[id]++;
	}

	/// <summary>
	/// Deducts only when affordable: with 500 gold a price of 600 returns false and leaves gold
	/// unchanged, while a price of 500 leaves 0 and returns true.
	/// </summary>
	static public bool LessGold (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt price)
	{
		if (golds - price >= 0)
		{
			golds -= price;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The win flags are set on every call, even when over is already true. over stops a second
	/// result from being scheduled: a failure opens its menu after 4 seconds, and a win after 8
	/// seconds with the win tip created once.
	/// </summary>
	public void GameOver(UISTATE state)
	{
        if (state == UISTATE.GameWin)
        {
            IsGameWin = true;
            bossOver = true;
            CanDestroy = true;
        }
		
		if (over == true)
		{
			return;	
		}

		if (state == UISTATE.GameFail)
		{
			Invoke ("GameFail", 4.0f);
		}
		else if (state == UISTATE.GameWin)
		{
			Invoke ("GameWin", 8.0f);
            if (winTipObj == null)
            {
                winTipObj = Instantiate(winTipPrefab) as Transform;
                winTipObj.parent = texEffectsParent;
                winTipObj.localPosition = Vector3.zero;
            }
		}
		
		over = true;
	}

	/// <summary>
	/// Schedules GameWin after 3 seconds without checking over.
	/// </summary>
	public void BossDead()
	{
		Invoke ("GameWin", 3.0f);
	}
		
	/// <summary>
	/// Saves progress before opening the win menu, then allows GameOver to schedule again.
	/// </summary>
	void GameWin()
	{
		SaveData ();

		UpdateMenu(UIManager.UISTATE.GameWin);
		
		over = false;
	}
	
	void GameFail()
	{
		UpdateMenu(UIManager.UISTATE.GameFail);
		
		over = false;
	}

	/// <summary>
	/// True from GameOver until the delayed GameWin or GameFail runs.
	/// </summary>
	static public bool over = false;
	
	/// <summary>
	/// Remembers the previous state and instantiates the new state's prefab under uiParent, using
	/// the entry's depth as local z. The old panel is not removed here; panels such as About and
	/// Achievement destroy themselves.
	/// </summary>
	public void UpdateMenu (UISTATE state)
	{
		preUIState = uiState;
		uiState = state;

		currentMenu [(int)uiState].menu = Instantiate(currentMenu [(int)uiState].obj) as Transform;
		currentMenu [(int)uiState].menu.parent = uiParent;
		currentMenu [(int)uiState].menu.localPosition = new Vector3(0, 0, currentMenu [(int)uiState].depth);
		currentMenu [(int)uiState].menu.localScale = Vector3.one;
	}
	
	/// <summary>
	/// Opens the pause menu when the app pauses during a normal run, but not during the tutorial or
	/// after a win.
	/// </summary>
	void OnApplicationPause ()
	{
		if (uiState == UISTATE.GameRun && UIManager.IsTeach == false && UIManager.IsGameWin == false)
		{
			UpdateMenu (UIManager.UISTATE.GamePause);
		}
	}
	
	/// <summary>
	/// Caps the combo at 9999 and raises MaxComboPoint whenever the current combo exceeds it.
	/// </summary>
	static public void AddCombo ()
	{
		if (comboPoint < 9999)
		{
			comboPoint++;
		}
		else 
		{
			comboPoint = 9999;
		}

		if (comboPoint > MaxComboPoint)
		{
			MaxComboPoint = comboPoint;
		}
	}
	
	/// <summary>
	/// Saves before exiting so the session's progress is kept.
	/// </summary>
	public void QuitGame()
	{
		SaveData ();

        PaymentUnityDemo.ExitGame();
	}
	
	/// <summary>
	/// Plane 0 and level 0 are always unlocked; the others read saved flags. Per-plane attributes
	/// default to their current values, so a first launch keeps the inspector settings.
	/// PCManager.PCManagerScript must already be set when this runs.
	/// </summary>
	private void GetData()
	{
		for (int i = 0; i < planeUnlock.Length; i++)
		{
			if (i == 0)
			{
				planeUnlock[i] = 1;
			}
			else
			{
				planeUnlock[i] = PlayerPrefs.GetInt ("planeUnlock" + i, 0);
			}
		}
		for (int i = 0; i < 4; i++)
		{
			EndlessRank[i] = PlayerPrefs.GetInt ("EndlessRank" + i, 0);
		}

		for (int i = 0; i < levelUnlock.Length; i++)
		{
			if (i == 0)
			{
				levelUnlock[i] = 1;
			}
			else
			{
				levelUnlock[i] = PlayerPrefs.GetInt ("levelUnlock" + i, 0);
			}

			LevelStars[i] = PlayerPrefs.GetInt("LevelStars" + i, 0);

			// LevelMissionList has 8 rows, so only levels 0 to 7 carry mission data.
			if (i < 8)
			{
				for (int j = 0; j < 4; j++)
				{
					LevelMissionList[i, j] = PlayerPrefs.GetInt("Level" + i + "Mission" + j, 0);
				}
			}
		}

		for (int i = 0; i < PCManager.PCManagerScript.pc.Length; i++)
		{
			PCManager.PCManagerScript.pc[i].fireType = PlayerPrefs.GetInt ("fireType" + i, 0);
			PCManager.PCManagerScript.pc[i].fireAtt = PlayerPrefs.GetInt ("fireAtt" + i, PCManager.PCManagerScript.pc[i].fireAtt);
			PCManager.PCManagerScript.pc[i].dodgeAtt = PlayerPrefs.GetInt ("dodgeAtt" + i, PCManager.PCManagerScript.pc[i].dodgeAtt);
			PCManager.PCManagerScript.pc[i].armorAtt = PlayerPrefs.GetInt ("armorAtt" + i, PCManager.PCManagerScript.pc[i].armorAtt);

			PCManager.PCManagerScript.pc[i].buyFire = PlayerPrefs.GetInt ("buyFire" + i, 0);
			PCManager.PCManagerScript.pc[i].buyPreFire = PlayerPrefs.GetInt ("buyPreFire" + i, 0);
		}

		FacilityValue = PlayerPrefs.GetInt ("FacilityValue", 1);

		LastSelectPlanePlusOne = PlayerPrefs.GetInt ("LastSelectPlane", -1) + 1;

        intFirstInstall = PlayerPrefs.GetInt("FirstInstall", 1);
        IntTeach = PlayerPrefs.GetInt("IntTeach", 0);
        golds = PlayerPrefs.GetInt("golds", 0);
        score = PlayerPrefs.GetInt("score", 0);
		hitEnemyNum = PlayerPrefs.GetInt ("hitEnemyNum", 0);

		for (int i = 0; i < GameAchievement.Length; i++)
		{
			GameAchievement[i] = PlayerPrefs.GetInt("GameAchievement" + i, 0);
		}

		openAllLevels = PlayerPrefs.GetInt ("openAllLevels", openAllLevels);

		PCManager.life = PlayerPrefs.GetInt ("Life", 2);

		for (int i = 0; i < skillNum.Length; i++)
		{
			skillNum[i] = PlayerPrefs.GetInt("skillNum"+i, skillNum[i]);
		}
	}
	
	//保存游戏数据
	public void SaveData()
	{
		// Writes the same keys GetData reads. FirstInstall is always stored as 0, and
		// LastSelectPlane stores currentPC, which GetData reads back plus one.
		for (int i = 0; i < levelUnlock.Length; i++)
		{
			PlayerPrefs.SetInt ("levelUnlock" + i, levelUnlock[i]);
			PlayerPrefs.SetInt ("LevelStars" + i, LevelStars[i]);

			if (i < 8)
			{
				for (int j = 0; j < 4; j++)
				{
					PlayerPrefs.SetInt ("Level" + i + "Mission" + j, LevelMissionList[i, j]);
				}
			}
		}

		for (int i = 0; i < 4; i++)
		{
			PlayerPrefs.SetInt ("EndlessRank" + i, EndlessRank[i]);
		}

		for (int i = 0; i < planeUnlock.Length; i++)
		{
			PlayerPrefs.SetInt ("planeUnlock" + i, planeUnlock[i]);
		}

		for (int i = 0; i < PCManager.PCManagerScript.pc.Length; i++)
		{
			PlayerPrefs.SetInt ("fireType" + i, PCManager.PCManagerScript.pc[i].fireType);
			PlayerPrefs.SetInt ("fireAtt" + i, PCManager.PCManagerScript.pc[i].fireAtt);
			PlayerPrefs.SetInt ("dodgeAtt" + i, PCManager.PCManagerScript.pc[i].dodgeAtt);
			PlayerPrefs.SetInt ("armorAtt" + i, PCManager.PCManagerScript.pc[i].armorAtt);
			
			PlayerPrefs.SetInt ("buyFire" + i, PCManager.PCManagerScript.pc[i].buyFire);
			PlayerPrefs.SetInt ("buyPreFire" + i, PCManager.PCManagerScript.pc[i].buyPreFire);
		}

		PlayerPrefs.SetInt ("FacilityValue", FacilityValue);
		PlayerPrefs.SetInt ("LastSelectPlane", PCManager.PCManagerScript.currentPC);

		PlayerPrefs.SetInt ("FirstInstall", 0);
		PlayerPrefs.SetInt ("IntTeach", IntTeach);
		PlayerPrefs.SetInt ("golds", golds);
		PlayerPrefs.SetInt ("score", score);
		PlayerPrefs.SetInt ("hitEnemyNum", hitEnemyNum);

		for (int i = 0; i < GameAchievement.Length; i++)
		{
			PlayerPrefs.SetInt ("GameAchievement" + i, GameAchievement[i]);
		}

		PlayerPrefs.SetInt ("openAllLevels", openAllLevels);

		for (int i = 0; i < skillNum.Length; i++)
		{
			PlayerPrefs.SetInt ("skillNum" + i, skillNum[i]);
		}

		// Life is stored only at 2 or more, so a lower value leaves the previously saved count in
		// place.
		if (PCManager.life >= 2)
		{
			PlayerPrefs.SetInt ("Life", PCManager.life);
		}
	}

    #region 动态翻转和震动屏幕
    /// <summary>
    /// Camera position taken before a shake and restored by SetCameraRecover.
    /// </summary>
    private Vector3 TempV3;
    /// <summary>
    /// Drops the camera 20 units over 0.1 seconds and restores it after 0.4 seconds. A recovery is
    /// started even when a shake is already running, and it returns the camera to the same saved
    /// position.
    /// </summary>
    public void SetCameraFall()
    {
        if (!UIManager.isCameraShake)
        {
            TempV3 = gameCameraTrans.localPosition;
            UIManager.isCameraShake = true;
            TweenPosition.Begin(gameCameraTrans.gameObject, 0.1f, new Vector3(TempV3.x, TempV3.y - 20, TempV3.z));
        }
		StartCoroutine(SetCameraRecover(0.4f));
    }

    //0.1秒之内开始振动
    public void SetCameraOffset()
    {
        // Nudges x and z by 1 and restores the camera after 0.1 seconds.
        if (!UIManager.isCameraShake)
        {
            TempV3 = gameCameraTrans.localPosition;
            UIManager.isCameraShake = true;
            TweenPosition.Begin(gameCameraTrans.gameObject, 0.1f, new Vector3(TempV3.x + 1.0f, TempV3.y, TempV3.z + 1.0f));
        }

        StartCoroutine(SetCameraRecover(0.1f));
    }

    /// <summary>
    /// Tweens back to TempV3 over 0.1 seconds, then clears isCameraShake so the next shake can
    /// record a fresh position.
    /// </summary>
    public IEnumerator SetCameraRecover(float time)
    {
        yield return new WaitForSeconds(time);
        TweenPosition.Begin(gameCameraTrans.gameObject, 0.1f, TempV3);
        yield return new WaitForSeconds(0.1f);
        UIManager.isCameraShake = false;
    }
    #endregion

    /// <summary>
    /// Stores the text in MessageString and activates the panel saved in Awake;
    /// MessagePanelObjStatic is null until Awake has run.
    /// </summary>
    static public void SetMessage(string Text)
    {
        UIManager.MessageString = Text;
        UIManager.MessagePanelObjStatic.SetActive(true);
    }
}
