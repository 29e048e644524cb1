using UnityEngine;
using System.Collections;

public class KV_Destroy : MonoBehaviour {

    public float DestroyTime;

	// Use this for initialization
	void Start () {
        StartCoroutine(DestroyThis());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Removes this object DestroyTime seconds after Start.
    /// </summary>
    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(DestroyTime);
        Destroy(gameObject);
    }
}
