/*
 * Schedules one level's enemy waves. Half a second after start, it runs three spawn timelines and,
 * when set, spawns the boss after bossTime seconds and a blood object three seconds later. Each
 * timeline waits its delays one after another, so the delays add up. Spawned planes become
 * children of this object and use their prefab's position and rotation as local offsets.
 */
using UnityEngine;
using System.Collections;

public class NpcCreate : MonoBehaviour {
    public Transform boss;
    public bool bossPos;//Boss点特殊处理
	public Transform[] planeList;
	public float[] time;
    public Transform[] planeList1;
    public float[] time1;
    public Transform[] planeList2;
    public float[] time2;
    public float bossTime = 180;
    Transform thisTransform;
    public GameObject bloodObj;
    /// <summary>
    /// Static flag raised when the boss spawns; nothing here clears it.
    /// </summary>
    public static bool IsBoss;
	IEnumerator Start () {
        yield return new WaitForSeconds(0.5f);
		thisTransform = transform;
        if (boss) { 
            Invoke("CreateBoss",bossTime);
        }
		StartCoroutine( CreatePlane());
        StartCoroutine(CreatePlane1());
        StartCoroutine(CreatePlane2());
        if (bloodObj)
        {
            Invoke("CreateBlood", bossTime + 3);
        }
	}
    void CreateBlood()
    {
        // Placed relative to the control's position: 30 below and 60 ahead on z.
        Instantiate(bloodObj, UIManager.UIManagerScript.control.position + new Vector3(0, -30, 60), Quaternion.identity);
    }
	IEnumerator CreatePlane ()
	{
        // WaitForSeconds(0) still yields, so each timeline begins on a later frame.
        yield return new WaitForSeconds(0);
        for(int i = 0;i < time.Length; i++)
		{
			// Delays add up: time {2, 3} spawns planes 2 s and 5 s after the timeline starts.
			yield return new WaitForSeconds(time[i]);
            // Integer Random.Range excludes its upper bound, so j can be any index of planeList.
            int j = Random.Range(0,planeList.Length);
			Transform Obj = Instantiate(planeList[j])as Transform;
			Obj.parent = thisTransform;
			Obj.localPosition = planeList[j].position;
			Obj.localRotation = planeList[j].rotation;	
		}
		
	}
    IEnumerator CreatePlane1()
    {
        yield return new WaitForSeconds(0);
        for (int i = 0; i < time1.Length; i++)
        {
            yield return new WaitForSeconds(time1[i]);
            int j = Random.Range(0, planeList1.Length);
            Transform Obj = Instantiate(planeList1[j]) as Transform;
            Obj.parent = thisTransform;
            Obj.localPosition = planeList1[j].position;
            Obj.localRotation = planeList1[j].rotation;
        }

    }
    IEnumerator CreatePlane2()
    {
        yield return new WaitForSeconds(0);
        for (int i = 0; i < time2.Length; i++)
        {
            yield return new WaitForSeconds(time2[i]);
                // Unlike the two random timelines, index i follows the schedule, so planeList2[i]
                // is spawned after time2[i] in order.
                Transform Obj = Instantiate(planeList2[i]) as Transform;
                Obj.parent = thisTransform;
                Obj.localPosition = planeList2[i].position;
                Obj.localRotation = planeList2[i].rotation;
        }

    }
    void CreateBoss()
    {
        Transform Obj1 = Instantiate(boss) as Transform;
        Vector3 controlPos = UIManager.UIManagerScript.control.position;
        Vector3 bossPosition = boss.position;
        // With bossPos set, the prefab's world position is used. Otherwise z is an offset from the
        // control, e.g. prefab z 80 with control z 500 gives 580.
        if (bossPos)
        {
            Obj1.position = bossPosition;
        }
        else
        {
            Obj1.position = new Vector3(bossPosition.x, bossPosition.y, controlPos.z + bossPosition.z);
        }
        IsBoss = true;
    }
}
