/*
 * Runs the failure screen shown when a run is lost. Start freezes game time, locks input and plays
 * the tweens in. Update counts down using real time, and the player can buy a revive, go to plane
 * upgrades, return or restart. Each button stores its action in curButton and toggles the tweens,
 * and AnimaFinish later carries out that action. UIManager.isClickButton is the shared lock: it
 * blocks ButtonMessage while a transition runs, and OnDestroy releases it.
 */
using UnityEngine;
using System.Collections;

public class GameFail : IgnoreTimeScale
{
    public UITweener[] tween;
    public UILabel timerLabel;
    public TweenScale timerTweenScale;
    /// <summary>
    /// Counts down once per finished timerTweenScale pulse: 10 becomes 9 on the first pulse, so
    /// Restart fires on the tenth pulse, when it reaches 0.
    /// </summary>
    int timer = 10;
    public UILabel goldLabel;

    public UISprite ResurgenceSprite;

    public GameObject Yuan;

    public GameObject UpPromptDotObj;
    public UILabel UpPromptDotLable;

    /// <summary>
    /// Holds the countdown while a revive purchase is pending; ResurgenceMessage, ContinueGame and
    /// the revive path clear it.
    /// </summary>
    bool pause;
    public AudioClip clip;

    /// <summary>
    /// Holds the action AnimaFinish should perform; "init" marks the intro animation, and it is
    /// emptied after each dispatch so a repeated AnimaFinish does nothing.
    /// </summary>
    string curButton;

    float t = 0;
    float thisDeltaTime;
    void Start()
    {
        UIManager.isGameFail = true;
        curButton = "init";

        // With time frozen, Time.deltaTime is 0, which is why this screen drives its timers from
        // UpdateRealTimeDelta instead.
        Time.timeScale = 0;
        // The lock stays set until the intro tweens finish and AnimaFinish handles "init".
        UIManager.isClickButton = true;

        SetUpGradeLabel();
        for (int i = 0; i < tween.Length; i++)
        {
            tween[i].Toggle();
        }
    }
    void SetUpGradeLabel()
    {
        // Shows the badge with the count only when CanUpIndex is positive.
        if (SelectPlane.CanUpIndex > 0)
        {
            UpPromptDotObj.SetActive(true);
            UpPromptDotLable.text = SelectPlane.CanUpIndex.ToString();
        }
        else
        {
            UpPromptDotObj.SetActive(false);
        }
    }
    /// <summary>
    /// Performs the action stored in curButton, then clears it.
    /// </summary>
    void AnimaFinish()
    {
        switch (curButton)
        {
            case "init":
                UIManager.isClickButton = false;
                break;
            case "Restart":
                // Rank data is recorded on Restart (button, Escape or timeout) but not on Return.
                SetEndlessRankData();
                StartCoroutine(Restart());
                break;
            case "Return":
                StartCoroutine(Return());
                break;
            case "Resurgence":
                if (UIManager.bossOver)
                {
                    UIManager.UIManagerScript.BossDead();
                }
                PCManager.PCManagerScript.Skill();
                PCManager.PCManagerScript.DestroyBullet();
                UIManager.ChangeAchievement(3);
                // Destroy is deferred to the end of the frame, so the rest of this case still
                // runs. By then ResurgenceMessage has cleared isGameFail, so OnDestroy also
                // restores time and releases the lock.
                Destroy(gameObject);

                UIManager.UIManagerScript.uiState = UIManager.UISTATE.GameRun;
                PCManager.PCManagerScript.pcState = PCManager.PCSTATE.birth;

                PCManager.life = 2;
                pause = false;

                UIManager.UIManagerScript.SaveData();
                Time.timeScale = 1;

                GameRun.game_run.skill01Color.Reset();
                GameRun.game_run.skill01Scale.Reset();

                PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireLevel = PCManager.PCManagerScript.GetInitialFire();
                break;
        }
        curButton = string.Empty;
    }
    /// <summary>
    /// Callback from the Buy call, selected by method name. On "Positive" it toggles the tweens out
    /// while curButton still holds "Resurgence", so AnimaFinish performs the revive; any other
    /// result resumes the countdown.
    /// </summary>
    void ResurgenceMessage(string result)
    {
        if (result == "Positive")
        {
            for (int i = 0; i < tween.Length; i++)
            {
                tween[i].Toggle();
            }
            UIManager.isGameFail = false;
        }
        else
        {
            pause = false;
        }
    }
    /// <summary>
    /// On "Positive" it toggles the tweens so AnimaFinish acts on the current curButton; otherwise
    /// it releases the lock and resumes the countdown.
    /// </summary>
    void ContinueGame(string result)
    {
        if (result == "Positive")
        {
            for (int i = 0; i < tween.Length; i++)
            {
                tween[i].Toggle();
            }
        }
        else
        {
            UIManager.isClickButton = false;
            pause = false;
        }
    }
    void OnDestroy()
    {
        // Time is restored only once the failure is cleared, so leaving through "Up" keeps the
        // game frozen.
        if (!UIManager.isGameFail)
        {
            Time.timeScale = 1;
        }
        UIManager.isClickButton = false;
    }
    void Update()
    {
        // Rotates a fixed 0.5 degrees per frame, so it turns while time is frozen and its speed
        // follows the frame rate.
        Yuan.transform.Rotate(Vector3.forward, 0.5f);
        thisDeltaTime = UpdateRealTimeDelta();
        AddSpriteFlash();

        if (!UIManager.isClickButton)
        {
            if (!pause)
            {
                // A disabled timerTweenScale is taken to mean the previous pulse has ended, so
                // each restart marks one countdown step.
                if (!timerTweenScale.enabled)
                {
                    timerTweenScale.Reset();
                    timerTweenScale.enabled = true;
                    timer--;
                    timerLabel.text = timer.ToString() + '\n';
                    UIManager.PlaySound(clip, 1);
                    // On timeout it picks Restart automatically and takes the lock so no button
                    // can interrupt.
                    if (timer <= 0)
                    {
                        curButton = "Restart";
                        for (int i = 0; i < tween.Length; i++)
                        {
                            tween[i].Toggle();
                        }
                        UIManager.isClickButton = true;
                    }
                }
            }
        }
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape goes through ButtonMessage, so it is ignored while the lock is held.
			ButtonMessage("Restart");
		}
    }
    float addTime = 0;
    bool changeSprite = false;
    /// <summary>
    /// Flips changeSprite each time more than 0.3 s of real time builds up. At 60 fps that is about
    /// every 19 frames.
    /// </summary>
    void AddSpriteFlash()
    {
        addTime += thisDeltaTime;
        if (addTime > 0.3f)
        {
            addTime = 0;
            changeSprite = !changeSprite;
        }
    }
    /// <summary>
    /// Does nothing while locked. Return and Restart lock input and animate out for AnimaFinish. Up
    /// opens plane selection and destroys the screen at once. Resurgence starts a purchase and
    /// pauses the countdown.
    /// </summary>
    void ButtonMessage(string name)
    {
        if (UIManager.isClickButton)
        {
            return;
        }
        curButton = name;
        switch (name)
        {
            case "Return":
                UIManager.isClickButton = true;
                for (int i = 0; i < tween.Length; i++)
                {
                    tween[i].Toggle();
                }
                break;
            case "Restart":
                UIManager.isClickButton = true;
                for (int i = 0; i < tween.Length; i++)
                {
                    tween[i].Toggle();
                }
                break;
            case "Up":
                UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.SelectPlane);
                Destroy(gameObject);
                break;
            case "Resurgence":
                PaymentUnityDemo.Buy(12, gameObject, "ResurgenceMessage");
                pause = true;
                break;
        }
    }
    AsyncOperation async;
    /// <summary>
    /// Waits for the "Null" scene to load, then tears down the run HUD and this screen, restores
    /// the menu camera pose and opens plane selection. Return below does the same but opens the
    /// main menu.
    /// </summary>
    IEnumerator Restart()
    {
        async = Application.LoadLevelAsync("Null");
        yield return async;

        UIManager.isGameFail = false;
        // Requires a child named "GameRun(Clone)" under uiParent.
        Destroy(UIManager.UIManagerScript.uiParent.FindChild("GameRun(Clone)").gameObject);
        Destroy(gameObject);
        UIManager.uiAnimaObj.SetActive(true);

        Transform tra = GameObject.FindGameObjectWithTag("uiAnimaCameraTag").transform;
        tra.position = new Vector3(-342.46664f, -303.04031f, -1037.841f);
        tra.rotation = Quaternion.Euler(new Vector3(334.10825f, 9.6404877f, 4.1809940f));

        UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.SelectPlane);

    }
    IEnumerator Return()
    {
        async = Application.LoadLevelAsync("Null");
        yield return async;

        UIManager.isGameFail = false;
        Destroy(UIManager.UIManagerScript.uiParent.FindChild("GameRun(Clone)").gameObject);
        Destroy(gameObject);
        UIManager.uiAnimaObj.SetActive(true);

        Transform tra = GameObject.FindGameObjectWithTag("uiAnimaCameraTag").transform;
        tra.position = new Vector3(-342.46664f, -303.04031f, -1037.841f);
        tra.rotation = Quaternion.Euler(new Vector3(334.10825f, 9.6404877f, 4.1809940f));

        UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.MainMenu);
    }
    /// <summary>
    /// Applies only to levels above 7. It stores elapsed whole seconds of scaled time since
    /// GameRun.Start, then carries the value down the four descending rank slots. With ranks
    /// 50,40,30,20 and a time of 45, the slots end as 50,45,40,30 and 20 is dropped. Ties do not
    /// displace an equal entry.
    /// </summary>
    void SetEndlessRankData()
    {
        if (UIManager.curLevelID > 7)
        {
            UIManager.EndlessTime = (int)(Time.time - UIManager.GameRunStartTime);
            for (int i = 0; i < 4; i++)
            {
                if (UIManager.EndlessTime > UIManager.EndlessRank[i])
                {
                    int Temp = UIManager.EndlessRank[i];
                    UIManager.EndlessRank[i] = UIManager.EndlessTime;
                    UIManager.EndlessTime = Temp;
                }
            }
            UIManager.UIManagerScript.SaveData();
        }
    }
}
