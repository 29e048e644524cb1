/*
 * Runs a boss fight as a string-keyed state machine that only advances while the UI is in the
 * GameRun state. The boss scrolls in until it sits at 65% of the screen height, then loops shoot1
 * → shoot2 → shoot3, exposing obj[0] and its flower[0] for three seconds per cycle, while flowers
 * 1 to 4 switch with the health of the boss BoxCollision. That BoxCollision reports a part's death
 * through MyDead, which starts the win sequence: reward, score and game over, then an explosion
 * chain and an _Amount ramp on mat[2] before the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; public class Boss11 : Boss
{
    public GameObject lightObj;
    public Transform[] axi;
    public GameObject[] obj;
    Animation anima;
    public BoxCollision boss;
    float amount;
    private void Start()
    {
        // Puts _Amount on mat[2] back to 0; the waitDestroy state later ramps the same value up to
        // 1.
        mat[2].SetFloat("_Amount", 0);
        this.Init();
        anima = animation;
        state = "move";
    }
    void MyDead(string name)
    {
        // Only the part named BOSS11_06 ends the fight; other parts that reach zero also send
        // MyDead, but nothing happens for them here.
        if (name == "BOSS11_06")
        {
            state = "dead";
            // Index 0 is left alone; flowers 1 to 4 are the health-phase patterns that Update
            // switches.
            for (int i = 1; i < 5; i++)
            {
                flower[i].enabled = false;
            }
            for (int i = 0; i < myRender.Length; i++)
            {
                myRender[i].material = mat[2];
            }
            anima.Stop();
        }
    }


    void Update()
    {
        if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
        {
            // Health phases apply only after the boss has arrived and before it dies.
            if (state != "dead" && state != "dead1" && state!= "waitDestroy" && state != "move")
            {
                // Both values are floats, so this is a true ratio. Example: at 40 of 100 (0.4),
                // flowers 1 and 2 go off and 3 and 4 come on; at 25, flowers 1 and 2 come back on
                // while 3 and 4 stay as they were. At 0.8 or above, nothing is changed.
                if (boss.currentBlood / boss.maxBlood < 0.3f)
                {
                    flower[1].enabled = true;
                    flower[2].enabled = true;
                }
                else if (boss.currentBlood / boss.maxBlood < 0.5f)
                {
                    flower[1].enabled = false;
                    flower[2].enabled = false;
                    flower[3].enabled = true;
                    flower[4].enabled = true;
                }
                else if (boss.currentBlood / boss.maxBlood < 0.8f)
                {
                    flower[1].enabled = true;
                    flower[2].enabled = true;
                }
            }
            switch (state)
            {
                case "move":
                    // Setting controlScript.moveSpeed to 0 stops the control's movement once the
                    // boss has reached its place on screen.
                    if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 0.65f)
                    {
                        state = "shoot1";
                        UIManager.UIManagerScript.controlScript.moveSpeed = 0;
                        anima.Play("idle");
                    }

                    break;

                case "shoot1":
                    // Waits for the idle clip to end. Layer 8 is the layer BoxCollision checks
                    // before applying skill damage, and npcBoss is set to obj[0] as the only boss
                    // target.
                    if (!anima.IsPlaying("idle"))
                    {
                        flower[0].enabled = true;
                        obj[0].layer = 8;
                        state = "shoot2";
                        UIManager.npcBoss = new Transform[] { obj[0].transform };
                    }

                    break;
                case "shoot2":
                    // t is shared with shoot3, and each state resets it so that its own timer
                    // starts from zero.
                    t += Time.deltaTime;
                    if (t > 3)
                    {
                        t = 0f;
                        anima.Play("idle0");
                        flower[0].enabled = false;
                        obj[0].layer = 0;
                        UIManager.npcBoss = new Transform[0];
                        state = "shoot3";
                    }
                    // The turret only turns while obj[0] is on layer 8, which lasts until the 3 s
                    // timer above resets it.
                    if (obj[0].layer == 8)
                    {
                        axi[0].Rotate(Vector3.up * Time.deltaTime * 80.0f);
                    }
                    break;
                case "shoot3":
                    // After idle0 ends, waits one more second before starting the next cycle.
                    if (!anima.IsPlaying("idle0"))
                    {
                        t += Time.deltaTime;
                        if (t > 1)
                        {
                            t = 0;
                            state = "shoot1";
                            anima.Play("idle");
                        }
                    }
                    break;

                case "dead":
                    // This case runs for one frame: it switches to dead1, which has no case, so
                    // the boss waits until WaitDestroy fires one second later.
                    lightObj.SetActiveRecursively(false);
                    if (reward)
                    {
                        ObjectBuffer.InstantiateObject(reward, Perspective(thisTransform.position), Quaternion.identity);
                    }
                    UIManager.AddScore(300);
                    UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
                    Invoke("WaitDestroy", 1);
                    state = "dead1";
                    break;

                case "waitDestroy":
                    if (!isBoom)
                    {
                        StartCoroutine(PlayBoom());
                        isBoom = true;
                    }

                    // At 0.1 per second, amount takes about 10 s to reach 1; it is clamped to 1
                    // before the object is destroyed.
                    amount += Time.deltaTime * 0.1f;
                    if (amount > 1)
                    {
                        amount = 1;
                        Destroy(gameObject);
                    }
                    mat[2].SetFloat("_Amount", amount);
                    break;
            }
        }
    }
    void WaitDestroy()
    {
        state = "waitDestroy";
    }
    /// <summary>
    /// Waits 0.2 s before each explosion point, so 5 points take 1 s.
    /// </summary>
    IEnumerator PlayBoom()
    {
        for (int i = 0; i < explosionPos.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);

            if (explosion)
            {
                Instantiate(explosion, explosionPos[i].position, Quaternion.identity);
            }

        }
    }
}
