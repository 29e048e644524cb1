/*
 * Base path: every frame moves the object 6 units per second along world +z and advances t, which
 * subclasses read after calling base.Update.
 */
using UnityEngine;

public class PlanePath : MonoBehaviour
{
    public static bool IsLookAt;
    public float moveSpeed = 15;
    protected float t;
    protected Transform thisTransform;
    public void Start()
    {
        thisTransform = transform;
    }
    public virtual void Update()
    {
        thisTransform.Translate(Time.deltaTime * 6 * Vector3.forward, Space.World);
        t += Time.deltaTime;
    }
}
