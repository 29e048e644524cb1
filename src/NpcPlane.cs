/*
 * Base for enemy planes: health, hit flash, death handling, on-screen counting, aiming and ground
 * projection. Subclasses call Init from Start and drive state themselves. Init scales health by
 * difficulty and starts a half-second poll that adds the plane to UIManager.ScreenNpcNum once it
 * enters the viewport; the count is removed when the plane leaves the viewport, dies or is
 * destroyed. ApplyDamage marks death by setting state to "dead" and moving the plane to layer 0.
 */
using UnityEngine;
using System.Collections;

public class NpcPlane : MonoBehaviour
{
    public int id;
    /// <summary>
    /// Used as current health: ApplyDamage subtracts from it.
    /// </summary>
    public int maxBlood;
    public MeshRenderer[] myRender;
    public Material[] mat;
    public GameObject explosion;
    public Transform explosionPos;
    public GameObject smoke;
    public Transform gunAxis;
    public Transform[] bulletPos;
    public GameObject reward;
    [HideInInspector]
    public FlowerAttribute flower;
    protected GameObject smokeObj;
    protected float moveSpeed;
    protected float rotateSpeed;
    protected string state ;
    protected float t;
    bool isFlash;
    protected Transform thisTransform;

    bool inScreen;

    Ray ray;
    float a;

    public void Init()
    {
        // Integer multiply, e.g. 30 at difficulty 2 gives 60; each call multiplies again, so Init
        // runs once per plane.
        maxBlood = maxBlood * UIManager.gameFacilityValue;
        if (thisTransform == null)
        {
            thisTransform = transform;
        }
        state = "move";
        if (explosionPos == null)
        {
            explosionPos = thisTransform;
        }
        // The first check runs 1 s after Init and then every 0.5 s.
        InvokeRepeating("CheckInScreen", 1f, 0.5f);
    }

    public void OnDestroy()
    {
        // Keeps ScreenNpcNum balanced when a plane is destroyed while counted.
        if (inScreen)
        {
            inScreen = false;
            UIManager.ScreenNpcNum--;
        }
    }

    void CheckInScreen()
    {
        Vector3 screenPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
        if (screenPos.x > 0 && screenPos.x < Screen.width && screenPos.y > 0f && screenPos.y < Screen.height)
        {
            inScreen = true;
            UIManager.ScreenNpcNum++;
            // Swapping polls means this plane adds at most one to the count.
            CancelInvoke("CheckInScreen");
            InvokeRepeating("CheckOutScreen", 1, 0.5f);
        }
    }
    void CheckOutScreen()
    {
        if (inScreen)
        {
            Vector3 screenPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
            if (screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0f || screenPos.y > Screen.height)
            {
                UIManager.ScreenNpcNum--;
                inScreen = false;
            }
        }
        // This also stops the poll after ApplyDamage has cleared inScreen.
        if (!inScreen)
        {
            CancelInvoke("CheckOutScreen");
        }

    }
    public void ApplyDamage(int damage)
    {
        if (maxBlood > 0)
        {
            Flash();
            maxBlood -= damage;
        }
        if (maxBlood <= 0)
        {
            //防止死后反复调用
            if (thisTransform)
            {
                // Layer 0 marks a plane that is already dead, so later hits do not score or
                // explode again.
                if (thisTransform.gameObject.layer == 0)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            UIManager.AddEnemy(id);
            CancelInvoke("CheckInScreen");
            StopCoroutine("FlashChange");
            UIManager.AddScore(20);
            if (explosion)
            {
                Instantiate(explosion, explosionPos.position, Quaternion.identity);
            }
            if (reward)
            {
                Instantiate(reward, Perspective(thisTransform.position), Quaternion.identity);
            }
            for (int i = 0; i < myRender.Length; i++)
            {
                myRender[i].material = mat[2];
            }
            // Detaches the plane's parent wrapper from its own parent (the npcPlanes group set by
            // CreatePlane).
            thisTransform.parent.parent = null;

            state = "dead";
            thisTransform.gameObject.layer = 0;
            if (inScreen)
            {
                inScreen = false;
                UIManager.ScreenNpcNum--;
            }
        }
    }
    public void GunRotate()
    {
        if (PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death && PCManager.PCManagerScript.pcObj)
        {
            // Aims from the plane's ground-projected point, so the player and the aim point are
            // compared at the same height.
            Vector3 relativePos = PCManager.PCManagerScript.pcObj.position - Perspective(thisTransform.position);
            Quaternion rotation = Quaternion.LookRotation(relativePos);
            // Only the yaw of the look rotation is kept, so the plane turns flat toward the
            // player.
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.Euler(0, rotation.eulerAngles.y, 0), Time.deltaTime * 5);
        }
    }

    public Vector3 Perspective(Vector3 targetPos)
    {
        // The ray runs from the camera through the target; a is its angle from straight down, in
        // degrees. The point at h/cos(a) along it lies h below the camera; e.g. at a = 60° the
        // distance is 2h.
        ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, targetPos - UIManager.UIManagerScript.gameCameraTrans.position);
        a = Vector3.Angle(ray.direction, -Vector3.up);
        return ray.GetPoint(UIManager.h/Mathf.Cos(a / 180f * Mathf.PI));
    }
    void Flash()
    {
        if (!isFlash)
        {
            isFlash = true;
            StartCoroutine("FlashChange");
        }

    }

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
