/*
 * Drives the in-game HUD. Start picks music by level, sets up UIManager and seeds the displayed
 * values. After that, Update polls PCManager and UIManager statics each frame: it refreshes labels
 * on change, runs the skill hint pulses, the cooldown fills and the shield timer. Skill buttons
 * spend a charge, or, when none is left, pause the game and open a purchase whose result arrives
 * in SkillMessage. It also runs a two-stage tutorial keyed on UIManager.IntTeach, and a HUD shake
 * that repeated calls extend.
 */
using UnityEngine;
using System.Collections;

public class GameRun : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened HUD is the one others reach; GameFail uses it to
    /// reset the skill 1 hint tweens.
    /// </summary>
    public static GameRun game_run;

    public Transform TeachPanelTF;

    #region UIs
    /// <summary>
    /// Indexed by the current plane's fireType, so fireType must be 0, 1 or 2.
    /// </summary>
    string[] fireName = new string[] { "M", "L", "A" };
    /// <summary>
    /// Starts at -1 so the first ChangeFireType call always sets the sprite.
    /// </summary>
    int preFireName = -1;

    // text
    public UILabel lifeLabel;
    public UILabel goldLabel;
    public UILabel scoreLabel;
    // texture
    public TweenScale skill01Scale;
    public TweenColor skill01Color;
    public TweenScale skill02Scale;
    public TweenColor skill02Color;
    public UISprite[] SkillSprite;
    public UISprite skillTipSprite;
    public UISprite skillTipBG;
    public UISprite skillTipName;
    public UILabel[] skillLabel;
    public UISprite bloodSprite;
    public UISprite fireSprite;

    public GameObject ShieldWaveObj;

    public BoxCollider[] TeachMaskBoxs;
    public GameObject Teach2Obj;
    #endregion

    //  显示数值
    int curLife;
    int curBlood;
    int curGold;
    int curScore;
    /// <summary>
    /// Starts at 10 so the first low-blood frame reaches the threshold and shows the warning at
    /// once.
    /// </summary>
    float bloodTime = 10;
    //  技能键 大炸弹，保护圈，核弹，cos
    public BoxCollider[] propBox;
    public UISprite[] propWaitSprite;

    public GameObject GoldObj;

    public AudioClip ShieldClip;

    Transform ObjectBufferTrans;

    Transform thisTransform;

    /// <summary>
    /// Time left before another crowd hint may start.
    /// </summary>
    float skillTime01A = 0;


    void Awake()
    {
        game_run = this;
        thisTransform = transform;
    }
    void Start()
    {
        // The first tutorial panel is spawned only while IntTeach is 0.
        if (UIManager.IntTeach == 0)
        {
            StartCoroutine(SetTeach());
        }
        // Read by GameFail to compute endless survival time.
        UIManager.GameRunStartTime = Time.time;

        // Requires a scene object named "ObjectBuffer"; BulletBecomeGold scans its children.
        ObjectBufferTrans = GameObject.Find("ObjectBuffer").transform;

        // Levels 0, 3 and 6 use track 1; levels 1, 4 and 7 use track 2; every other level uses
        // track 3.
        if (UIManager.curLevelID == 0 || UIManager.curLevelID == 3 || UIManager.curLevelID == 6)
        {
            UIManager.UIManagerScript.PlayMusic(1);
        }
        else if (UIManager.curLevelID == 1 || UIManager.curLevelID == 4 || UIManager.curLevelID == 7)
        {
            UIManager.UIManagerScript.PlayMusic(2);
        }
        else
        {
            UIManager.UIManagerScript.PlayMusic(3);
        }
        UIManager.UIManagerScript.Init();
        UIManager.isClickButton = false;

        // Seeding curBlood with the current value means Blood() leaves the fill alone until blood
        // first changes.
        curBlood = PCManager.blood;
        goldLabel.text = curGold.ToString();
        scoreLabel.text = curScore.ToString();
        curLife = PCManager.life;
        lifeLabel.text = "X" + curLife.ToString();
        ChangeSkillNum();
        ChangeFireType();

    }
    IEnumerator SetTeach()
    {
        // WaitForSeconds counts scaled time, so the panel is delayed while time is frozen.
        yield return new WaitForSeconds(2);

        Transform tempTF = ((Transform)Object.Instantiate(TeachPanelTF));
        tempTF.parent = thisTransform.parent;
        // Reparenting keeps the world scale, so local scale is reset to fit the HUD.
        tempTF.localScale = Vector3.one;

        UIManager.IsTeach = true;
    }
    /// <summary>
    /// Each fillAmount serves as a cooldown that drains 0.2 per second, so a full fill lasts 5
    /// scaled seconds. The slot's collider is off while it drains. When empty, the collider is
    /// turned back on unless a tutorial is running.
    /// </summary>
    void ChangePropState()
    {
        for (int i = 0; i < propWaitSprite.Length; i++)
        {
            if (propWaitSprite[i].fillAmount > 0)
            {
                propBox[i].enabled = false;
                propWaitSprite[i].fillAmount -= Time.deltaTime * 0.2f;
            }
            else
            {
                if (!UIManager.IsTeach)
                {
                    propBox[i].enabled = true;
                }
            }
        }
    }

    void ChangeFireType()
    {
        if (PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireType != preFireName)
        {
            preFireName = PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireType;
            // The sprite is only reassigned when the fire type changes.
            fireSprite.spriteName = fireName[preFireName];
        }
    }
    /// <summary>
    /// Starts the skill 1 hint when at least 8 NPCs are on screen. The hint lasts about 3 s in
    /// SkillTip, and the 10 s cooldown counts only after it ends. A screen that stays crowded
    /// therefore gets a hint about every 13 s.
    /// </summary>
    void GetEnemyAtt()
    {
        if (skillTip01)
        {
            return;
        }

        skillTime01A -= Time.deltaTime;
        if (skillTime01A > 0)
        {
            return;
        }

        if (UIManager.ScreenNpcNum >= 8)
        {
            skillTipType = 0;
            skill01Scale.Reset();
            skill01Scale.enabled = true;
            skill01Color.Reset();
            skill01Color.enabled = true;
            skillTip01 = true;
            skillTime01 = 0;
            skillTime01A = 10f;

            // The second tutorial starts only at stage 1, outside another tutorial, and with skill
            // 1 off cooldown.
            if (UIManager.IntTeach == 1 && !UIManager.IsTeach && propWaitSprite[0].fillAmount == 0)
            {
                SetTeach2();
            }
        }
    }

    void SetTeach2()
    {
        UIManager.IsTeach = true;
        Time.timeScale = 0;
        for (int i = 0; i < TeachMaskBoxs.Length; i++)
        {
            TeachMaskBoxs[i].enabled = false;
        }
        // Grants one skill 1 charge so the tutorial press has something to spend.
        UIManager.skillNum[0]++;
        Teach2Obj.SetActive(true);
    }

    void OverTeach2()
    {
        UIManager.IsTeach = false;
        // Moving to stage 2 stops the crowd check from starting this tutorial again.
        UIManager.IntTeach = 2;
        for (int i = 0; i < TeachMaskBoxs.Length; i++)
        {
            TeachMaskBoxs[i].enabled = true;
        }
        Time.timeScale = 1;
        Teach2Obj.SetActive(false);

    }

    bool IsBloodAnim;


    /// <summary>
    /// Runs only while blood is 15 or less, so bloodTime builds up only during those frames. The
    /// warning restarts every 10 s. skillTip02 keeps it from restarting early, and skillTip03 lets
    /// SkillTip stop the tweens after 5 s.
    /// </summary>
    void PlayBloodAnimation()
    {
        if (PCManager.blood <= 15)
        {
            bloodTime += Time.deltaTime;
            if (bloodTime >= 10)
            {
                skillTip02 = false;
                bloodTime = 0;
            }
            if (skillTip02)
            {
                return;
            }
            skill02Scale.Reset();
            skill02Scale.enabled = true;
            skill02Color.Reset();
            skill02Color.enabled = true;
            skillTime02 = 0;
            skillTip02 = true;
            skillTip03 = true;
        }
    }

    bool skillTip01;
    bool skillTip02;
    bool skillTip03;
    int skillTipType;
    int skillIndex;
    float skillTime01;
    float skillTime02;
    float skillUV;
    void SkillTip()
    {
        // Hint 1 ends after more than 3 s, hint 2 after more than 5 s; hint 2's flag stays set so
        // it is not restarted before the 10 s cycle.
        if (skillTip01)
        {
            skillTime01 += Time.deltaTime;
            if (skillTime01 > 3)
            {
                skill01Color.Reset();
                skill01Scale.Reset();
                skill01Scale.enabled = false;
                skill01Color.enabled = false;
                skillTip01 = false;
            }
        }
        if (skillTip02 && skillTip03)
        {
            skillTime02 += Time.deltaTime;
            if (skillTime02 > 5)
            {
                skill02Scale.enabled = false;
                skill02Color.enabled = false;
                skillTime02 = 0;
                skillTip03 = false;
            }
        }
    }
    /// <summary>
    /// UIManager.skillNum must have at least as many entries as skillLabel.
    /// </summary>
    public void ChangeSkillNum()
    {
        for (int i = 0; i < skillLabel.Length; i++)
        {
            skillLabel[i].text = UIManager.skillNum[i].ToString();
        }
    }

    float bFlash;
    bool flash;
    void Update()
    {
        GetEnemyAtt();
        SkillTip();
        PlayBloodAnimation();

        ChangeSkillNum();
        ChangePropState();
        Blood();
        ChangeLife();
        ChangeFireType();

        if (curLife != PCManager.life)
        {
            curLife = PCManager.life;
            lifeLabel.text = curLife.ToString();
        }
        if (curGold != UIManager.goldsTemp)
        {
            curGold = UIManager.goldsTemp;
            goldLabel.text = curGold.ToString();
        }
        if (curScore != UIManager.scoreTemp)
        {
            curScore = UIManager.scoreTemp;
            scoreLabel.text = curScore.ToString();
        }
        if (IsShield)
        {
            // Runs after ChangePropState, so its fill value overrides that drain while the shield
            // is active.
            ChangeShield();
        }
        if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
        {
            // Escape pauses only while the UI is in the GameRun state.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                ButtonMessage("Pause");
            }
        }

    }

    /// <summary>
    /// While flash is set, alpha climbs 2 per second until it reaches 0.6 (about 0.3 s), which
    /// clears flash; it then falls back to 0 at the same rate.
    /// </summary>
    void BloodFlash()
    {
        if (flash)
        {
            bFlash += Time.deltaTime * 2;
            if (bFlash >= 0.6f)
            {
                flash = false;
            }
        }
        else
        {
            bFlash -= Time.deltaTime * 2;
            if (bFlash <= 0)
            {
                bFlash = 0;
            }
        }
        bloodSprite.alpha = bFlash;
    }
    void Blood()
    {
        if (curBlood != PCManager.blood)
        {
            curBlood = PCManager.blood;
            // Float division maps blood onto the fill, so 30 is a full bar and 15 gives 0.5.
            bloodSprite.fillAmount = curBlood / 30f;
        }
    }

    public void ChangeLife()
    {
        if (curLife != PCManager.life)
        {
            curLife = PCManager.life;
            lifeLabel.text = "X" + curLife.ToString();
        }
    }

    /// <summary>
    /// Purchase callback: it always resumes the game, whatever the result. On "Positive", type 4
    /// adds 10 charges of skills 1 and 2 plus 5 lives; type 2 adds 5 lives; any other type adds 5
    /// charges to that skill and spends one at once.
    /// </summary>
    void SkillMessage(string result)
    {
        UIManager.UIManagerScript.uiState = UIManager.UISTATE.GameRun;
        Time.timeScale = 1;

        if (result == "Positive")
        {
            UIManager.ChangeAchievement(4);

            if (skillTipType == 4)
            {
                UIManager.skillNum[0] += 10;
                UIManager.skillNum[1] += 10;
                PCManager.life = (PCManager.life + 5);
                ChangeSkillNum();
            }
            else if (skillTipType == 2)
            {
                PCManager.life = (PCManager.life + 5);
            }
            else
            {
                UIManager.skillNum[skillTipType] += 5;
                ChangeSkillNum();
                // With skillTipType 0 this builds "Skill01", so the bought skill fires through the
                // normal button path, which requires the lock to be clear.
                ButtonMessage("Skill0" + (skillTipType + 1));
                UIManager.UIManagerScript.SaveData();
            }
        }
    }

    void ButtonMessage(string name)
    {
        if (UIManager.isClickButton)
        {
            return;
        }
        switch (name)
        {
            case "Pause":
                // Pause is refused during a win or a tutorial.
                if (UIManager.IsGameWin || UIManager.IsTeach)
                {
                    return;
                }
                UIManager.isClickButton = true;
                UIManager.UIManagerScript.UpdateMenu(UIManager.UISTATE.GamePause);
                break;
            case "Skill01":
                if (UIManager.IsTeach && UIManager.IntTeach == 1)
                {
                    // Ends the tutorial first, restoring time, before the granted charge is spent.
                    OverTeach2();
                }
                if (UIManager.skillNum[0] > 0)
                {

                    UIManager.skillNum[0]--;
                    PCManager.PCManagerScript.Skill();
                    ChangeSkillNum();
                    skill01Scale.enabled = false;
                    skill01Color.enabled = false;
                    SkillSprite[0].color = Color.white;
                    skillTip01 = false;
                    skillTime01 = 0;
                    // A full fill puts skill 1 on its 5 s cooldown through ChangePropState.
                    propWaitSprite[0].fillAmount = 1;
                    UIManager.UIManagerScript.SaveData();
                }
                else
                {
                    // With no charges, the game pauses, records type 0 for SkillMessage and opens
                    // the purchase.
                    UIManager.UIManagerScript.uiState = UIManager.UISTATE.GamePause;
                    Time.timeScale = 0;
                    skillTipType = 0;

                    PaymentUnityDemo.Buy(10, gameObject, "SkillMessage");

                }
                break;
            case "Skill02":
                if (UIManager.skillNum[1] > 0)
                {
                    // With exactly one charge left, bullets are converted and the shield is
                    // removed; with more, a shield is raised with its cooldown fill.
                    if (UIManager.skillNum[1] == 1)
                    {
                        BulletBecomeGold();
                        PCManager.PCManagerScript.DestroyShield();
                    }
                    else
                    {
                        propWaitSprite[1].fillAmount = 1;
                        IsShield = true;
                        PCManager.PCManagerScript.InsShield();
                        BulletBecomeGold();
                    }
                    UIManager.skillNum[1]--;
                    ChangeSkillNum();
                    UIManager.UIManagerScript.SaveData();
                }
                else
                {
                    UIManager.UIManagerScript.uiState = UIManager.UISTATE.GamePause;
                    Time.timeScale = 0;
                    skillTipType = 1;

                    PaymentUnityDemo.Buy(11, gameObject, "SkillMessage");
                }
                break;
            // Pauses, records type 4 and spawns the gift panel under uiParent at z -10, resetting
            // the scale after parenting.
            case "Skill05":
                UIManager.UIManagerScript.uiState = UIManager.UISTATE.GamePause;
                Time.timeScale = 0;
                skillTipType = 4;
                GameObject giftObj = (GameObject)Instantiate(superGiftObj);
                giftObj.transform.parent = UIManager.UIManagerScript.uiParent;
                giftObj.transform.localPosition = new Vector3(0, 0, -10);
                giftObj.transform.localScale = Vector3.one;
                break;
        }
    }

    public GameObject superGiftObj;

    float ShieldTime;
    public bool IsShield;

    /// <summary>
    /// The fill follows 1 - 2 × ShieldTime, so it is 0.5 at 0.25 s and empty after 0.5 s. On the
    /// next frame the shield flag and the timer are cleared.
    /// </summary>
    public void ChangeShield()
    {
        ShieldTime += Time.deltaTime;
        if (propWaitSprite[1].fillAmount > 0)
        {
            propWaitSprite[1].fillAmount = 1 - ShieldTime * 2;
        }
        else
        {
            IsShield = false;
            ShieldTime = 0;
        }
    }

    /// <summary>
    /// Plays the shield sound and spawns the wave at the shield. It then replaces every active
    /// bullet under each "NPC_Bullet" child of ObjectBuffer with a gold pickup at the same
    /// position, going through the ObjectBuffer pool.
    /// </summary>
    public void BulletBecomeGold()
    {
        UIManager.PlaySound(ShieldClip, 1);
        Instantiate(ShieldWaveObj, PCManager.shieldTrans.position, Quaternion.identity);
        Transform child;
        Transform child2;
        int i;
        int j;
        for (i = 0; i < ObjectBufferTrans.childCount; i++)
        {
            child = ObjectBufferTrans.GetChild(i);
            if (child.CompareTag("NPC_Bullet"))
            {
                for (j = 0; j < child.childCount; j++)
                {
                    child2 = child.GetChild(j);

                    if (child2.gameObject.activeSelf)
                    {
                        ObjectBuffer.InstantiateObject(GoldObj, child2.position, Quaternion.identity);
                        ObjectBuffer.DestroyBufferObject(child2.gameObject);
                    }
                }
            }
        }

    }


    Vector3 TempV3;

    /// <summary>
    /// Only a fresh shake captures the base position; a call during a shake just resets the step
    /// counter, which lengthens the shake.
    /// </summary>
    public void SetCameraOffset()
    {
        if (!UIManager.isGameRunUIShake)
        {
            TempV3 = thisTransform.localPosition;
            StartCoroutine(CameraOffseting());
            UIManager.isGameRunUIShake = true;
        }
        else
        {
            iUIShakeTime = 0;
        }

    }

    int iUIShakeTime;

    public IEnumerator CameraOffseting()
    {
        iUIShakeTime = 0;
        while (iUIShakeTime < 10)
        {
            // Random.Range with ints excludes the maximum, so each offset is between -5 and 4.
            TweenPosition.Begin(gameObject, 0.02f, new Vector3(TempV3.x + Random.Range(-5, 5), TempV3.y + Random.Range(-5, 5), TempV3.z));
            yield return new WaitForSeconds(0.02f);
            iUIShakeTime++;
        }
        StartCoroutine(SetCameraRecover(0));

    }

    /// <summary>
    /// Waits 0.1 s, tweens back to the stored position over 0.1 s, then allows a new shake.
    /// </summary>
    public IEnumerator SetCameraRecover(float time)
    {
        yield return new WaitForSeconds(0.1f);
        TweenPosition.Begin(gameObject, 0.1f, TempV3);
        yield return new WaitForSeconds(0.1f);

        UIManager.isGameRunUIShake = false;
    }
}
