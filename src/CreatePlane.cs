/*
 * After createTime seconds, spawns planePrefab as a child of this object and moves this object
 * under the shared npcPlanes parent. It then hands the plane this object's PlanePath and optional
 * FlowerAttribute, enables them, and removes itself. The path moves this wrapper, and the plane
 * rides along as its child.
 */
using UnityEngine;
using System.Collections;

public class CreatePlane :MonoBehaviour{

	public Transform planePrefab;
	public float createTime;
	public PlanePath path;
	public FlowerAttribute flower;
    public bool IsLookAt;
	IEnumerator Start () {
		Transform thisTransform = transform;
		yield return new	WaitForSeconds(createTime);
		Transform Obj = Instantiate(planePrefab,thisTransform.position,thisTransform.rotation)as Transform;
		Obj.parent = thisTransform;
        thisTransform.parent = UIManager.UIManagerScript.npcPlanes;
        NpcPlane01 npcPlane = Obj.GetComponent<NpcPlane01>();
        npcPlane.IsLookAt = IsLookAt;
		flower = thisTransform.GetComponent<FlowerAttribute>();
        if (flower != null)
        {
            // The flower fires with the plane's own bullet prefab and muzzle points.
            flower.bullet = npcPlane.bullet;
            flower.bulletPos = npcPlane.bulletPos;
                npcPlane.flower = flower;
            flower.enabled = true;
        }
		path = thisTransform.GetComponent<PlanePath>();
        npcPlane.path = path;
		path.enabled = true;
		// Only this component is removed; the wrapper object, its path and its flower stay.
		Destroy(this);
		
	}
}
