/*
 * Enemy plane driven by string states. In "move" it spins its propellers, takes skill damage, can
 * aim and jitter near the bottom of the screen, and times out after DestroyTime seconds. After
 * death it either falls until that time passes or is removed at once. Removal destroys the parent
 * wrapper, which takes the plane with it. The shadow is unparented at start and follows 20 units
 * below in LateUpdate.
 */
using UnityEngine;

public class NpcPlane01 : NpcPlane
{
    public Transform shadow;
    public Transform[] axi;
	public GameObject bullet;
	[HideInInspector]
    public PlanePath path;
    public bool IsLookAt;
    public bool IsBack;
    public int DestroyTime = 15;
	void Start ()
	{
		Init();
	
		// Unparented so the shadow's position comes only from LateUpdate.
		shadow.parent =null;
	}

	void LateUpdate ()
	{

        if (shadow)
        {
            shadow.rotation = thisTransform.rotation;
            shadow.position = new Vector3(thisTransform.position.x, thisTransform.position.y - 20, thisTransform.position.z);
        }
	}
    #region 死亡所需要的变量
    public bool canUIShake;//判断是否需要UI晃动
    float g;//掉落的速度
    #endregion
    void Update ()
	{
        if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
        {
            switch (state)
            {
                case "move":
                    // There is no latch here, so the plane takes 100 damage every frame while the
                    // skill stays active.
                    if (PCManager.pcSkill)
                    {
                        ApplyDamage(100);
                    }
                    if (IsLookAt)
                    {
                        if (Camera.main.WorldToScreenPoint(transform.position).y < Screen.height * 0.3f)
                        {
                            GunRotate();
                            // Values 0 and 2 move left and 1 and 3 move right, so each side is
                            // picked half the time and the plane shakes in place.
                            int i = Random.Range(0, 4);
                            if (i == 0 || i == 2) {
                                thisTransform.Translate(Vector3.left * Time.deltaTime * 3, Space.World);
                            }
                            else {
                                thisTransform.Translate(Vector3.right * Time.deltaTime * 3, Space.World);
                            }
                        }
                    }
                    if (IsBack)
                    {
                        thisTransform.rotation = Quaternion.identity;
                    }
                    for (int i = 0; i < axi.Length; i++)
                    {
                        // Each propeller spins 800° per second about its own forward axis.
                        axi[i].Rotate(Vector3.forward * Time.deltaTime * 800.0f);

                    }
                    Move();
                    break;
                case "dead":
                    path.enabled = false;
                    if (flower)
                    {
                        flower.enabled = false;
                    }
                    Destroy(shadow.gameObject);
                    if (canUIShake)
                    {
                        GameRun.game_run.SetCameraOffset();
                    }
                    // A 30% chance to fall and crash, otherwise the plane vanishes on the next
                    // frame.
                    if(Random.value < 0.3f)
                    state = "destroy";
                    else state = "destroy1";
                    break;
                case "destroy":
                    Fall();
                    Move();
                    break;
                case "destroy1":
                    Destroy(thisTransform.parent.gameObject);
                    if (shadow)
                    {
                        Destroy(shadow.gameObject);
                    }
                    break;
            }
        }
	}

    void Fall()
    {

        if (g < 10)
        {
            // g grows by one per frame up to 10, so the fall speed reaches 10 units per second
            // after ten frames at any frame rate.
            g+= 1;
        }
        thisTransform.Translate(-Vector3.up * g * Time.deltaTime, Space.World);
        thisTransform.Rotate(thisTransform.forward,Time.deltaTime * 180,Space.World);
        thisTransform.Translate(thisTransform.forward * 10 * Time.deltaTime, Space.World);
        // The pitch axis is built from pitch and yaw only, so the roll from the line above does
        // not tilt it.
        thisTransform.Rotate(Quaternion.Euler(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * -30, Space.World);
    }


    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "PCTag")
        {
            // The player takes the plane's remaining health as damage, and the plane takes the
            // same amount, which brings it to exactly zero. Example: 40 health left deals 40 to
            // the player.
            PCManager.PCManagerScript.PCApplyDamage(maxBlood);
            ApplyDamage(maxBlood);
        }
    }
    void Move()
    {
        // t counts from spawn and keeps running while the plane falls, so a falling plane is
        // removed once its total lifetime passes DestroyTime.
        t += Time.deltaTime;
        if (t > DestroyTime)
        {
            state = "destroy1";
        }
    }
}
