/*
 * When GameQuality is above zero, spawns a cloud every five seconds after a two-second delay. Each
 * cloud sits at CloudHeight, 100 units ahead in z of the object tagged Control, with a random
 * sideways offset.
 */
using UnityEngine;

public class KV_PlaneParticle : MonoBehaviour {

    public GameObject CloudObj;
    private Transform ControlTransform;
    private int iRandom;
    public float CloudHeight = 40;



	// Use this for initialization
	void Start () {
            if (UIManager.GameQuality > 0)
            {
                ControlTransform = GameObject.FindWithTag("Control").transform;
                InvokeRepeating("CreateCloud", 2, 5f);
            }
	}

    void CreateCloud()
    {
        // The int overload excludes the maximum, so offsets run from -15 to 14.
        iRandom = Random.Range(-15, 15);
        Instantiate(CloudObj,
                    new Vector3(ControlTransform.position.x + iRandom,
                                CloudHeight,
                                ControlTransform.position.z + 100),
                                Quaternion.identity);
    }
}
