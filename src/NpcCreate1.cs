/*
 * Spawns enemies without end. Half a second after start, a random planeList prefab appears every 4
 * s starting at once, and a random planeList1 prefab every 8 s starting 8 s in. Each spawn becomes
 * a child of this object and uses its prefab's position and rotation as local offsets.
 */
using UnityEngine;
using System.Collections;

public class NpcCreate1 : MonoBehaviour {
    public Transform[] planeList;
    public Transform[] planeList1;

    Transform thisTransform;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        thisTransform = transform;
        InvokeRepeating("CreatePlane",0,4);
        InvokeRepeating("CreatePlane1", 8, 8);
    }
    void CreatePlane()
    {
        int i = Random.Range(0, planeList.Length);
        Transform Obj = Instantiate(planeList[i]) as Transform;
        Obj.parent = thisTransform;
        Obj.localPosition = planeList[i].position;
        Obj.localRotation = planeList[i].rotation;

    }
    void CreatePlane1()
    {
        int i = Random.Range(0, planeList1.Length);
        Transform Obj = Instantiate(planeList1[i]) as Transform;
        Obj.parent = thisTransform;
        Obj.localPosition = planeList1[i].position;
        Obj.localRotation = planeList1[i].rotation;

    }
	
}
