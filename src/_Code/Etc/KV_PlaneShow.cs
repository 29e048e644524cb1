/*
 * Builds the plane preview by picking the sprite and bullet prefab for SelectPlane.curPlane. It
 * then derives a fire level from that plane's fireAtt and places copies of the prefab under the
 * PlaneShouBulletFObj mounts that level selects.
 */
using UnityEngine;

public class KV_PlaneShow : MonoBehaviour {
    public GameObject[] PlaneShouBulletPrefabObj;

    public UISprite PlaneSprite;

    public int NextLevelAdd;

    private GameObject PlaneShouBulletObj;
    private GameObject BulletInstantiateObj;
    public GameObject[] PlaneShouBulletFObj;
    private int curPlane;

	// Use this for initialization
	void Start () {
	
        curPlane = SelectPlane.curPlane;

        PlaneShouBulletObj = PlaneShouBulletPrefabObj[curPlane];
        PlaneSprite.spriteName = "feiji"+curPlane;

        // With fireAttFull 5, fireAtt 3 and NextLevelAdd 1, this gives 5-(5-3-1)=4, which falls in
        // the 3–6 band and fills mounts 0, 2, 3 and 4; levels below 0 or above 6 place nothing.
        int fireLevel = 5-(PCManager.PCManagerScript.pc[curPlane].fireAttFull-PCManager.PCManagerScript.pc[curPlane].fireAtt-NextLevelAdd);

        if (fireLevel == 0){
            InstantiateBullet(1);
        }
        else if (fireLevel == 1)
        {
            InstantiateBullet(0);
            InstantiateBullet(2);
        }
        else if (fireLevel == 2)
        {
            InstantiateBullet(0);
            InstantiateBullet(1);
            InstantiateBullet(2);
        }
        else if (fireLevel > 2 && fireLevel < 7)
        {
            InstantiateBullet(0);
            InstantiateBullet(2);
            InstantiateBullet(3);
            InstantiateBullet(4);
        }
	}
    void InstantiateBullet(int i)
    {
        BulletInstantiateObj = (GameObject)Instantiate(PlaneShouBulletObj);
        BulletInstantiateObj.transform.parent = PlaneShouBulletFObj[i].transform;
        BulletInstantiateObj.transform.localRotation = Quaternion.identity;
        BulletInstantiateObj.transform.localScale = Vector3.one;
    }
}
