using UnityEngine;
using System.Collections;

public class KV_ShieldWave : MonoBehaviour {

    public GameObject ShieldWaveObj;

	// Use this for initialization
	void Start () {
        StartCoroutine(ShieldWaveDelay());
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Shows the shield wave 0.2 s after Start.
    /// </summary>
    IEnumerator ShieldWaveDelay()
    {
        yield return new WaitForSeconds(0.2f);
        ShieldWaveObj.SetActive(true);
    }
}
