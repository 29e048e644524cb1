/*
 * Moves a cloud toward negative z by CloudSpeed each frame, not scaled by frame time, and destroys
 * it DestroyTime seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class KV_CloudMove : MonoBehaviour {

    private Transform thisTransform;
    public float CloudSpeed = 0.6f;
    public float DestroyTime = 5;

	// Use this for initialization
	void Start () {

        thisTransform = transform;

        // SendMessage to an IEnumerator method runs it as a coroutine.
        SendMessage("DestroyCloud");
	}
	
	// Update is called once per frame
	void Update () {
        thisTransform.position = new Vector3(transform.position.x, thisTransform.position.y , thisTransform.transform.position.z - CloudSpeed);
	}

    public IEnumerator DestroyCloud()
    {
        yield return new WaitForSeconds(DestroyTime);
        Destroy(gameObject);
    }
}
