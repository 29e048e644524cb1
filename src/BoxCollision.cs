/*
 * Tracks the health of one damageable part. It flashes the part's renderers on each hit. At zero
 * it swaps in mat[2], drops the part to layer 0 and sends MyDead with its object name to
 * messageObj. Skill damage is applied once per skill activation, and only while the part is on
 * layer 8.
 */
using UnityEngine;
using System.Collections;

public class BoxCollision : MonoBehaviour
{
    public Transform messageObj;
    public float maxBlood;
    public MeshRenderer[] myRender;
    public Material[] mat;
    public FlowerAttribute flower;
    public GameObject explosion;
    public Transform explosionPos;
    public GameObject smoke;
    [HideInInspector]
    public float currentBlood;
    bool isHurted;
    bool isFlash;
    GameObject thisObj;
    void Start()
    {
        // Difficulty 2 raises health by half, e.g. 200 → 300, before currentBlood copies it.
        if(UIManager.gameFacilityValue == 2)
        {
            maxBlood = maxBlood*1.5f;
        }
        currentBlood = maxBlood;
        isFlash = false;
        if(explosionPos == null)
        {
            explosionPos = transform;
        }
        if(flower == null)
        {
            flower = transform.GetComponent<FlowerAttribute>();
        }
        thisObj = gameObject;
    }

    void Update()
    {
        // isHurted latches, so a skill that stays active over many frames hits only once; the
        // latch clears when pcSkill goes false.
        if (PCManager.pcSkill)
        {
            if (!isHurted)
            {
                if (thisObj.layer == 8)
                {
                    ApplyDamage(PCManager.pcSkillDamage);
                    isHurted = true;
                }
            }
        }
        else
        {
            isHurted = false;
        }
    }

    void ApplyDamage(int damage)
    {
        if (currentBlood > 0)
        {
            Flash();
            currentBlood -= damage;
        }
        if (currentBlood <= 0)
        {
            // The flash is stopped first so it cannot put mat[0] back over the dead material after
            // its 0.1 s wait. Stopping by name works because Flash starts the coroutine by name.
            StopCoroutine("FlashChange");

            if (explosion)
            {
                Instantiate(explosion, explosionPos.position, Quaternion.identity);
            }

            for (int i = 0; i < myRender.Length; i++)
            {
                myRender[i].material = mat[2];
            }
            gameObject.layer = 0;
            if(flower != null)
            {
                flower.enabled = false;
            }
            // RequireReceiver makes Unity report an error if messageObj has no MyDead method.
            messageObj.SendMessage("MyDead", gameObject.name,SendMessageOptions.RequireReceiver);
        }
    }

    void Flash()
    {
        if (!isFlash)
        {
            isFlash = true;
            StartCoroutine("FlashChange");
        }

    }

    /// <summary>
    /// mat[1] is shown for 0.1 s, then mat[0] is restored; isFlash keeps flashes from overlapping.
    /// </summary>
    IEnumerator FlashChange()
    {
        for (int i = 0; i < myRender.Length; i++)
        {
            myRender[i].material = mat[1];
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < myRender.Length; i++)
        {
            myRender[i].material = mat[0];
        }

        isFlash = false;
    }
}
