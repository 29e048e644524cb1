/*
 * Drives the player's plane through a per-frame state machine. Birth spawns the plane below the
 * control anchor, invincible flies it up until it passes 30% of screen height, and initShoot
 * rebuilds the active fire objects for the current level and type. Shoot runs the post-rebirth
 * grace, death spends a life and drops items, and rebirthWait counts back to birth. Damage, fire
 * and skill methods mostly flip flags or set pcState to initShoot, so the next Update applies
 * them. A static singleton plus static life, blood, shield and bullet-clearing flags are shared
 * with UIManager and GameRun, while LateUpdate runs a separate string-keyed state machine for two
 * timed escort planes.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class PCManager : MonoBehaviour
{
    //飞机状态:出生or无敌or初始化射击可射击阶段
    public enum PCSTATE
    {
        /// <summary>
        /// The numeric values are not in declaration order; the code only compares states by name,
        /// so the numbers do not affect flow.
        /// </summary>
        birth = 0,
        invincible = 3,
        initShoot = 1,
        shoot = 4,
        death = 2,
        deathWait =5,
        rebirthWait = 6,
    }
    /// <summary>
    /// Written by GetInitialFire, which caps it at 3.
    /// </summary>
    public static int InitialFire=0;
    #region/*--Point--*/
    public static int pcSkillDamage = 300;//技能伤害值
    public Star[] star;//僚机，暂时不用
    public PC[] pc;//飞机对象数组
    [HideInInspector]
    public int currentPC = 0;//当前使用哪架飞机对象
    public Transform shieldPrefab;//护盾的预制件
    [HideInInspector]
    public Transform pcObj;//实例化飞机对象的临时变量
    public static bool pcSkill;//是不是有技能
    [HideInInspector]
    public PCSTATE pcState;//飞机状态
    public static bool destroyNpcBullet;//是否有清除元素弹幕技能
    /// <summary>
    /// ObscuredInt keeps the value obscured in memory; it is decremented on each death and saved
    /// through UIManager.
    /// </summary>
    public static ObscuredInt life;//生命次数
    /// <summary>
    /// Reset to 30 in Awake and at every birth; AddBlood also caps it at 30.
    /// </summary>
    public static ObscuredInt blood;//飞机血量
    public GameObject exp;//技能爆炸预制件
    public GameObject miss;//闪避预制件
    public GameObject[] FailDrops;//死亡物品掉落
    private PlaneCtrl pcCtrl;//飞机实例化的预制件脚本
    #endregion

    #region/*--变量数值--*/
    private int currentBlood;//飞机临时血量
    #endregion

    public static PCManager PCManagerScript;//静态的飞机脚本
    /// <summary>
    /// Publishes this instance through the static reference so static methods and other scripts can
    /// reach it.
    /// </summary>
    private void Awake()
    {
        PCManagerScript = this;//初始化
        blood = 30;
    }

    #region/*--制造伤害--*/
    public AudioClip GlassBrokeClip;
    public AudioClip BaoZouClip;
    public AudioClip RebirthClip;
    public static bool IsRebirth=false;
    public GameObject[] GlassBroken;
    /// <summary>
    /// IsInvincible lasts 0.5 s after a hit or a shield absorb, and isSkillInvincible lasts 2 s
    /// after Skill; both are counted down only in Update during GameRun.
    /// </summary>
    private float InvincibleTime=0;
    private float SkillInvincibleTime = 0;
    private bool IsInvincible = false;
    private bool isSkillInvincible = false;

    /// <summary>
    /// Ignores the hit while the boss is over, during the rebirth grace, or while either
    /// invincibility is active. Otherwise a shield charge absorbs it, or the hit may be dodged, or
    /// blood is reduced.
    /// </summary>
    public void PCApplyDamage(int Damage)
    {
        if (UIManager.bossOver || IsRebirth || IsInvincible || isSkillInvincible)
            return;
        if (UIManager.skillNum[1] > 0)//判断玩家有无护盾
        {
            // skillNum[1] is the shield count: using the last charge removes the shield object,
            // while any other charge keeps one present and refills the wait sprite.
            if (UIManager.skillNum[1] == 1)
            {
                GameRun.game_run.BulletBecomeGold();
                DestroyShield();
            }
            else
            {
                GameRun.game_run.propWaitSprite[1].fillAmount = 1;
                GameRun.game_run.IsShield = true;
                InsShield();
                GameRun.game_run.BulletBecomeGold();
            }
            UIManager.skillNum[1]--;
            GameRun.game_run.ChangeSkillNum();
            IsInvincible = true;
            UIManager.UIManagerScript.SaveData();
        }
        else//计算受到的伤害值
        {
            // Random.Range with int arguments returns 0..49, so a gap of 4 between dodgeAtt and
            // dodge passes for values 0..4, a 5/50 chance. A negative gap never dodges.
            if (Random.Range(0, 50) <= (pc[currentPC].dodgeAtt - pc[currentPC].dodge))
            {
                Instantiate(miss, pcObj.position, Quaternion.identity);
                return;
            }
            UIManager.comboPoint = 0;
            // Armor is subtracted with a floor of 1, so Damage 5 against armorAtt 8 still costs 1
            // blood.
            int totalDamage = Damage - pc[currentPC].armorAtt;
            if (totalDamage <= 0)
            {
                totalDamage = 1;
            }
            // In the death states no blood is taken, but the combo has already been reset above.
            if (pcState != PCSTATE.death && pcState != PCSTATE.deathWait)
            {
                blood -= totalDamage;
                UIManager.HurtNumber++;
                UIManager.UIManagerScript.SetCameraOffset();
                if (Application.platform == RuntimePlatform.Android && UIManager.playVibrate == true)
                {
                    Handheld.Vibrate();
                }

                // Each landed hit starts the 0.5 s invincibility window, so rapid bullets cannot
                // stack damage.
                IsInvincible = true;

                // Two shard effects always spawn at random screen-area offsets, and a third,
                // picked from the first two entries, appears half the time. Random.Range(0, 2)
                // returns 0 or 1.
                Instantiate(GlassBroken[0],
                                         new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.9f, 0.9f), 0)
                                        , Quaternion.identity);
                Instantiate(GlassBroken[1],
                                        new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.9f, 0.9f), 0)
                                        , Quaternion.identity);
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    Instantiate(GlassBroken[Random.Range(0, 2)],
                                            new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.9f, 0.9f), 0)
                                            , Quaternion.identity);
                }
                UIManager.PlaySound(GlassBrokeClip, 1.0f);
                if (blood > 0)
                {
                    pcCtrl.Flash();
                }//还有血量，闪烁效果，表示一些伤害
                else//死亡
                {
                    // Blood is clamped to 0, and the death itself is handled by the next Update in
                    // the death case.
                    UIManager.isClickButton = true;
                    blood = 0;
                    pcState = PCSTATE.death;
                }
            }
        }
        
    }
   

    //玩家跳过战斗获取现在等级
    public int GetInitialFire()
    {
        // Example: fireAttFull 10 and fireAtt 8 give 5 - 2 = 3, while fireAtt 9 gives 4, which is
        // capped to 3. Only an upper cap is applied.
        InitialFire = 5 - (pc[currentPC].fireAttFull - pc[currentPC].fireAtt);
        if (InitialFire > 3)
        {
            InitialFire = 3;
        }
        return InitialFire;
    }

   

    public static void AddBlood(int Blood)
    {
        blood += Blood;
        if (blood > 30)
        {
            blood = 30;
        }
    }
    public static void AddLife(ObscuredInt life)//添加生命
    {
        // The parameter hides the static field, so the field must be named through the class.
        PCManager.life += life;
        UIManager.UIManagerScript.SaveData();
    }
    public void AddShield(ObscuredInt shield)//添加护盾
    {
        // Adds charges, makes sure a single shield object exists, and persists the count.
        UIManager.skillNum[1] += shield;
        InsShield();
        UIManager.UIManagerScript.SaveData();
    }
    #endregion

    #region/*--飞机状态--*/

    private float FireMaxEffectTime = 0;
    /// <summary>
    /// Re-armed 0.5 s after anything clears it; the timer only runs while it is false.
    /// </summary>
    public static bool canFireMaxEffect = false;
    private float t;
    private float BirthTime;
    /// <summary>
    /// The plane child named "Effect", found at birth and toggled when fire reaches or leaves level
    /// 4.
    /// </summary>
    private GameObject BaoZouEffect;
    void Update()
    {
        // All timers and the state machine freeze outside the GameRun UI state.
        if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
        {
            if (IsInvincible)
            {
                if (InvincibleTime < 0.5f)
                {
                    InvincibleTime += Time.deltaTime;
                }
                else
                {
                    IsInvincible = false;
                    InvincibleTime = 0;
                }
            }
            if (isSkillInvincible)
            {
                if (SkillInvincibleTime < 2f)
                {
                    SkillInvincibleTime += Time.deltaTime;
                }
                else
                {
                    isSkillInvincible = false;
                    SkillInvincibleTime = 0;
                }
            }
            if (!canFireMaxEffect)
            {
                if (FireMaxEffectTime < 0.5f)
                {
                    FireMaxEffectTime += Time.deltaTime;
                }
                else
                {
                    canFireMaxEffect = true;
                    FireMaxEffectTime = 0;
                }
            }
            // At the top fire level BaoZouClip repeats whenever more than 0.1 s has built up.
            if (pc[currentPC].fireLevel == 4)
            {
                baoZouClipTime += Time.deltaTime;
                if (baoZouClipTime > 0.1)
                {
                    UIManager.PlaySound(BaoZouClip, 1.0f);
                    baoZouClipTime = 0;
                }
            }
            switch (pcState)
            {
                // Starts the rebirth grace, which blocks damage, and spawns the plane 30 units
                // below and 20 behind the control anchor. It is parented to the anchor so it
                // follows player movement.
                case PCSTATE.birth://出生
                    IsRebirth = true;
                    GameRun.game_run.propWaitSprite[0].fillAmount = 1;
                    BirthTime = 0;
                    t = 0;
                    pcObj = Instantiate(pc[currentPC].PCPrefab,
                        new Vector3(UIManager.UIManagerScript.control.position.x,
                        UIManager.UIManagerScript.control.position.y - 30,
                        UIManager.UIManagerScript.control.position.z - 20),
                        Quaternion.identity) as Transform;
                    UIManager.PlaySound(RebirthClip, 1.0f);
                    pcObj.parent = UIManager.UIManagerScript.control;
                    pcCtrl = pcObj.GetComponent<PlaneCtrl>();
                    pcState = PCSTATE.invincible;
                    BaoZouEffect = pcObj.FindChild("Effect").gameObject;

                    UIManager.stopMove = false;
                    // Blood is refilled on every spawn, including the first.
                    blood = 30;
                    break;
                case PCSTATE.invincible://无敌
                    // Flies forward at 15 units per second until the plane's screen y passes 30%
                    // of the screen height, then hands over to initShoot.
                    if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(pcObj.position).y <= Screen.height * 0.3f)
                    {
                        pcObj.Translate(Vector3.forward * Time.deltaTime * 15);
                    }
                    else
                    {
                        pcState = PCSTATE.initShoot;
                    }
                    break;
                case PCSTATE.initShoot://初始化发射
                    // On the first pass the intro rotation tween is turned off and the controller
                    // enabled.
                    if (pcCtrl.enabled == false)
                    {
                        pcObj.GetComponent<TweenRotation>().enabled = false;
                        pcCtrl.enabled = true;
                    }
                    // ChangeFireLevel only activates objects, so every type and level is switched
                    // off first. Without that, objects from the previous level or type would keep
                    // firing.
                    CloseFire(pcCtrl);
                    ChangeFireLevel(pcCtrl, pc[currentPC].fireLevel, pc[currentPC].fireType);
                    pcState = PCSTATE.shoot;
                    break;
                case PCSTATE.shoot:
                    // The rebirth grace ends after just over 1 s in shoot. At that point at least
                    // one shield charge is guaranteed and a shield object is spawned if none
                    // exists.
                    if (IsRebirth && BirthTime > 1.0f)
                    {
                        if (UIManager.skillNum[1] < 1)
                        {
                            UIManager.skillNum[1] = 1;
                            GameRun.game_run.ChangeSkillNum();
                        }
                        IsRebirth = false;
                        BirthTime = 0;
                        if (shieldTrans == null)
                        {
                            shieldTrans = (Transform)Instantiate(shieldPrefab);
                        }
                    }
                    else
                    {
                        BirthTime += Time.deltaTime;
                    }
                    break;
                case PCSTATE.death://死亡
                    UIManager.ChangeAchievement(2);
                    // buyFire 1 marks a temporary level set by BuyFire or ChangeType. Death
                    // restores the stored level, and -1 means nothing was stored.
                    if (pc[currentPC].buyFire == 1)
                    {
                        pc[currentPC].buyFire = 0;
                        if (pc[currentPC].buyPreFire != -1)
                        {
                            pc[currentPC].fireLevel = pc[currentPC].buyPreFire;
                        }
                        pc[currentPC].buyPreFire = -1;
                    }
                    life--;
                    // Progress is saved on death only while 2 or more lives remain.
                    if (life >= 2)
                    {
                        UIManager.UIManagerScript.SaveData();
                    }
                    if (life <= 0)
                    {
                        #region 丢碎片 道具
                        for (int i = 0; i < FailDrops.Length; i++)
                        {
                            // Integer Random.Range(-2, 2) yields offsets -2..1 on x and z. On game
                            // over every FailDrops entry is dropped, on top of the per-level drops
                            // below.
                            Vector3 pos = new Vector3(pcObj.position.x + UnityEngine.Random.Range
                           (-2, 2), pcObj.position.y, pcObj.position.z + UnityEngine.Random.Range(-2, 2));
                            ObjectBuffer.InstantiateObject(FailDrops[i], pos, Quaternion.identity);
                        }
                        #endregion

                        life = 0;
                        UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameFail);
                        pcState = PCSTATE.deathWait;
                    }
                    else
                    {
                        // With lives left the plane respawns after the 2.5 s wait in PlaneRebirth.
                        pcState = PCSTATE.rebirthWait;
                        UIManager.isClickButton = false;
                    }
                    #region 丢碎片和掉落物
                    //丢碎片 和 道具
                    for (int i = 0; i <= pc[currentPC].fireLevel; i++)
                    {
                        // Drops entries 0..fireLevel, so FailDrops needs at least fireLevel + 1
                        // entries.
                        Vector3 pos = new Vector3(pcObj.position.x + UnityEngine.Random.Range
                       (-2, 2), pcObj.position.y, pcObj.position.z + UnityEngine.Random.Range(-2, 2));
                        ObjectBuffer.InstantiateObject(FailDrops[i], pos, Quaternion.identity);
                    } 
                    #endregion

                    // Destroying the plane makes pcObj compare equal to null, which Wingman uses
                    // to tear down the escorts.
                    pc[currentPC].fireLevel = 0;
                    Instantiate(exp, pcObj.position, Quaternion.identity);
                    Destroy(pcObj.gameObject);
                    break;
                case PCSTATE.rebirthWait:
                    PlaneRebirth();
                    break;
            }
        }
    }

    /*--飞机重生--*/
    private float rebirthTime;
    /// <summary>
    /// Accumulates frame time, and once past 2.5 s the next Update respawns the plane through
    /// birth.
    /// </summary>
    private void PlaneRebirth()
    {
        rebirthTime += Time.deltaTime;
        if (rebirthTime > 2.5)
        {
            pcState = PCSTATE.birth;
            rebirthTime = 0;
        }
    }

    /*--僚机--*/
    private float WingmanTime = 0;
    private int wingmanType;
    public static bool isFireMaxIng=false;
    /// <summary>
    /// Holds "init", "shoot", "wait", "dead" or "destroy"; an empty string means idle.
    /// </summary>
    private string wingmanState;
    private float amount;
    private Transform[] wingmanObj = new Transform[2];
    private PlaneCtrl[] wingmanCtrl = new PlaneCtrl[2];
    /// <summary>
    /// Runs after Update, so the escorts copy the plane's final position for the frame. Unlike
    /// Update, it is not gated on the UI state.
    /// </summary>
    private void LateUpdate()
    {
        Wingman();
    }
    #endregion

    #region/*--改变子弹--*/
    //关闭子弹
    private void CloseFire(PlaneCtrl ctrl)
    {
        // A null controller is skipped. Otherwise every fire object of every type and all five
        // levels is deactivated.
        if (ctrl == null)
        {
            return;
        }
        for (int i = 0; i < ctrl.fireType.Length; i++)
        {
            for (int f = 0; f < ctrl.fireType[i].fire01.Length; f++)
            {
                ctrl.fireType[i].fire01[f].SetActive(false);
            }
            for (int f = 0; f < ctrl.fireType[i].fire02.Length; f++)
            {
                ctrl.fireType[i].fire02[f].SetActive(false);
            }
            for (int f = 0; f < ctrl.fireType[i].fire03.Length; f++)
            {
                ctrl.fireType[i].fire03[f].SetActive(false);
            }
            for (int f = 0; f < ctrl.fireType[i].fire04.Length; f++)
            {
                ctrl.fireType[i].fire04[f].SetActive(false);
            }
            for (int f = 0; f < ctrl.fireType[i].fire05.Length; f++)
            {
                ctrl.fireType[i].fire05[f].SetActive(false);
            }
        }
    }
    /*--升级子弹--*/
    private void ChangeFireLevel(PlaneCtrl ctrl, int level, int type)
    {
        if (ctrl == null)
        {
            return;
        }
        // Levels 0 to 4 map to fire01 through fire05 of the given type. Any other level activates
        // nothing.
        if (level == 0)
        {
            for (int f = 0; f < ctrl.fireType[type].fire01.Length; f++)
            {
                if (!ctrl.fireType[type].fire01[f].activeSelf)
                {
                    ctrl.fireType[type].fire01[f].SetActive(true);
                }
            }
        }
        else if (level == 1)
        {
            for (int f = 0; f < ctrl.fireType[type].fire02.Length; f++)
            {
                if (!ctrl.fireType[type].fire02[f].activeSelf)
                {
                    ctrl.fireType[type].fire02[f].SetActive(true);
                }
            }
        }
        else if (level == 2)
        {
            for (int f = 0; f < ctrl.fireType[type].fire03.Length; f++)
            {
                if (!ctrl.fireType[type].fire03[f].activeSelf)
                {
                    ctrl.fireType[type].fire03[f].SetActive(true);
                }
            }
        }
        else if (level == 3)
        {
            for (int f = 0; f < ctrl.fireType[type].fire04.Length; f++)
            {
                if (!ctrl.fireType[type].fire04[f].activeSelf)
                {
                    ctrl.fireType[type].fire04[f].SetActive(true);
                }
            }
        }
        else if (level == 4)
        {
            for (int f = 0; f < ctrl.fireType[type].fire05.Length; f++)
            {
                if (!ctrl.fireType[type].fire05[f].activeSelf)
                {
                    ctrl.fireType[type].fire05[f].SetActive(true);
                }
            }
        }
    }
    //改变子弹
    public void FireFull()
    {
        // Jumps straight to level 4, shows the effect and calls up the escorts. If the plane is
        // already at 4, only the escort timer is refilled to 7 s.
        if (pc[currentPC].fireLevel != 4)
        {
            pc[currentPC].fireLevel = 4;
            pcState = PCSTATE.initShoot;
            isFireMaxIng = false;
            if (BaoZouEffect != null)
            {
                BaoZouEffect.SetActive(true);
            }
            PCManagerScript.Wingman01(0);
        }
        else
        {
            isFireMaxIng = true;
            WingmanTime = 7f;
        }
    }
    private float baoZouClipTime;
    public void FireUp()//子弹变强
    {
        // Stepping up to 4 triggers the same effect and escorts as FireFull. At 4 the call only
        // refreshes the escort timer.
        if (pc[currentPC].fireLevel < 4)
        {
            isFireMaxIng = false;
            pc[currentPC].fireLevel++;
            pcState = PCSTATE.initShoot;
            if (pc[currentPC].fireLevel == 4)
            {
                if (BaoZouEffect != null)
                {
                    BaoZouEffect.SetActive(true);
                }
                PCManagerScript.Wingman01(0);
            }
        }
        else
        {
            isFireMaxIng = true;
            WingmanTime = 7f;
        }
    }
    public void FireDown()//子弹变弱
    {
        if (pc[currentPC].fireLevel > 0)
        {
            pc[currentPC].fireLevel--;
            pcState = PCSTATE.initShoot;
        }
    }
    /// <summary>
    /// The type is stored as given, with no range check, before the rebuild.
    /// </summary>
    public void SetType(int i)
    {
        pc[currentPC].fireType = i;
        pcState = PCSTATE.initShoot;
    }

    public void BuyFire()
    {
        // The pre-purchase level is stored only once, so repeated purchases keep the first one.
        // Example: level 1 is stored, level becomes 3, and death restores 1.
        if (pc[currentPC].buyPreFire == -1)
        {
            pc[currentPC].buyPreFire = pc[currentPC].fireLevel;
        }
        pc[currentPC].buyFire = 1;
        pc[currentPC].fireLevel = 3;
        pcState = PCSTATE.initShoot;
    }
    public void ChangeType()
    {
        if (pc[currentPC].buyPreFire == -1)
        {
            pc[currentPC].buyPreFire = pc[currentPC].fireLevel;
        }
        pc[currentPC].buyFire = 1;
        pc[currentPC].fireLevel = 3;
        // Besides the temporary level 3, the type cycles 0, 1, 2, 0.
        pc[currentPC].fireType++;
        if (pc[currentPC].fireType > 2)
        {
            pc[currentPC].fireType = 0;
        }
        pcState = PCSTATE.initShoot;
    }
    public void TypeUp()//子弹方式，直线/散射/追踪
    {
        // Unlike ChangeType, the type stops at 2 instead of wrapping.
        if (pc[currentPC].fireType < 2)//3种弹幕类型
        {
            pc[currentPC].fireType++;
            pcState = PCSTATE.initShoot;
        }
    }
    public void TypeDown()
    {
        if (pc[currentPC].fireType > 0)
        {
            pc[currentPC].fireType--;
            pcState = PCSTATE.initShoot;
        }
    }
    #endregion

    #region/*--技能--*/
    private GameObject skill;
    public void Skill()
    {

        // Grants 2 s of skill invincibility. A single skill object is created once and then
        // reused, placed at the control anchor plus the prefab's own position.
        isSkillInvincible = true;
        if (skill == null)
        {
            skill = Instantiate(pc[currentPC].PCSkillPrefab, UIManager.UIManagerScript.control.position +
            pc[currentPC].PCSkillPrefab.transform.position, Quaternion.identity) as GameObject;
            StartCoroutine(SkillShake());
        }
        else
        {
            skill.transform.position = UIManager.UIManagerScript.control.position +
            pc[currentPC].PCSkillPrefab.transform.position;
            skill.SetActiveRecursively(true);
            StartCoroutine(SkillShake());
        }
    }

    /// <summary>
    /// Shakes the camera 1 s after the skill starts.
    /// </summary>
    IEnumerator SkillShake()
    {
        yield return new WaitForSeconds(1);
        GameRun.game_run.SetCameraOffset();
    }

    /// <summary>
    /// Keeps at most one shield object, shared through the static shieldTrans.
    /// </summary>
    public void InsShield()
    {
        if (shieldTrans == null)
        {
            shieldTrans = (Transform)Instantiate(shieldPrefab);
            shieldTrans.GetComponent<PlaneShield>().ShieldSetPosition();
        }
    }
    /// <summary>
    /// After Destroy the reference compares equal to null, so InsShield can create a new shield.
    /// </summary>
    public void DestroyShield()
    {
        if (shieldTrans)
        {
            Destroy(shieldTrans.gameObject);
        }
    }

    public void DestroyBullet()//技能消除弹幕
    {
        // The flag is on from 2 s to 3 s after the call. Invoke looks methods up by name, so
        // renaming OnBullet or OffBullet stops it silently.
        Invoke("OnBullet", 2.0f);
        Invoke("OffBullet", 3.0f);
    }

    private void OnBullet()
    {
        destroyNpcBullet = true;
    }
    private void OffBullet()
    {
        destroyNpcBullet = false;
    }

    public static Transform shieldTrans;
    #endregion

    #region/*--其他--*/
    public void Wingman01(int type)//僚机
    {
        // Starts a 7 s escort window with escort fire at level 4. The pair is created once, with
        // the shared material's _Amount at 1, and each call restarts the fade in.
        WingmanTime = 7f;
        wingmanType = 4;
        if (wingmanObj[0] == null)
        {
            amount = 1;
            pc[currentPC].winmanMat.SetFloat("_Amount", 1);
            wingmanObj[0] = Instantiate(pc[currentPC].Wingman[0]) as Transform;
            wingmanCtrl[0] = wingmanObj[0].GetComponent<PlaneCtrl>();

            wingmanObj[1] = Instantiate(pc[currentPC].Wingman[1]) as Transform;
            wingmanCtrl[1] = wingmanObj[1].GetComponent<PlaneCtrl>();

            wingmanState = "init";
        }
        else
        {
            wingmanState = "init";
        }
    }

    private void Wingman()
    {
        // When the plane is gone the escorts are destroyed and the state machine goes idle.
        if (pcObj == null)
        {
            wingmanState = string.Empty;
            WingmanTime = 0;
            if (wingmanObj[0])
            {
                Destroy(wingmanObj[0].gameObject);
            }
            if (wingmanObj[1])
            {
                Destroy(wingmanObj[1].gameObject);
            }

            return;
        }

        if (wingmanObj[0])
        {
            // Subtracting (-4, 0, 0) places the first escort 4 units to +x, and the second sits 4
            // units to -x. Both copy the plane's rotation.
            wingmanObj[0].position = pcObj.position - new Vector3(-4, 0, 0);
            wingmanCtrl[0].rotate.rotation = pcCtrl.rotate.rotation;

            wingmanObj[1].position = pcObj.position - new Vector3(4, 0, 0);
            wingmanCtrl[1].rotate.rotation = pcCtrl.rotate.rotation;
        }

        if (wingmanState == "init")
        {
            // _Amount falls at 0.5 per second, so fading in from 1 to 0 takes 2 s before the
            // escorts shoot.
            amount -= Time.deltaTime * 0.5f;
            if (amount < 0)
            {
                amount = 0;
                wingmanState = "shoot";
            }
            pc[currentPC].winmanMat.SetFloat("_Amount", amount);
        }
        else if (wingmanState == "shoot")
        {
            // Configures the escorts' fire once, using the main plane's fire type, and then moves
            // to wait.
            if (WingmanTime <= 0)
            {
                wingmanState = string.Empty;

                return;
            }

            CloseFire(wingmanCtrl[0]);
            ChangeFireLevel(wingmanCtrl[0], wingmanType, pc[currentPC].fireType);
            CloseFire(wingmanCtrl[1]);
            ChangeFireLevel(wingmanCtrl[1], wingmanType, pc[currentPC].fireType);
            wingmanState = "wait";
        }
        else if (wingmanState == "wait")
        {
            // When the window ends the main plane drops to level 3, loses the effect and rebuilds
            // its fire.
            WingmanTime -= Time.deltaTime;
            if (WingmanTime <= 0)
            {
                wingmanState = "dead";
                pc[currentPC].fireLevel = 3;
                if (BaoZouEffect != null)
                {
                    BaoZouEffect.SetActive(false);
                }
                pcState = PCSTATE.initShoot;
            }
        }
        else if (wingmanState == "dead")
        {
            CloseFire(wingmanCtrl[0]);
            CloseFire(wingmanCtrl[1]);
            wingmanState = "destroy";
        }
        else if (wingmanState == "destroy")
        {
            // Fades out over 2 s, the reverse of init, then destroys both escorts and returns to
            // idle.
            amount += Time.deltaTime * 0.5f;
            if (amount > 1)
            {
                amount = 1;
                if (wingmanObj[0])
                {
                    Destroy(wingmanObj[0].gameObject);
                }
                if (wingmanObj[1])
                {
                    Destroy(wingmanObj[1].gameObject);
                }
                wingmanState = string.Empty;
                WingmanTime = 0;
            }
            pc[currentPC].winmanMat.SetFloat("_Amount", amount);
        }
    }

    public void PlaneRotation()
    {
        StartCoroutine(PlaneRotationIE());
    }
    IEnumerator PlaneRotationIE()
    {
        // Plays the rotation tween for 0.4 s and then snaps back to identity. pcObj is checked
        // again because the plane may be destroyed during the wait.
        pcObj.GetComponent<TweenRotation>().Reset();
        pcObj.GetComponent<TweenRotation>().enabled
            = true;
        yield return new WaitForSeconds(0.4f);
        if (pcObj != null)
        {
            pcObj.GetComponent<TweenRotation>().enabled = false;
            pcObj.transform.localRotation = Quaternion.identity;
        }
    }
    #endregion

}
