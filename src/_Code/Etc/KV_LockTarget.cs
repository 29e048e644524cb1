/*
 * Keeps a pooled lock-on marker 0.3 units above TargetTrans. It returns the marker to ObjectBuffer
 * 1.8 seconds after each enable, or as soon as the target is gone.
 */
using UnityEngine;
using System.Collections;

public class KV_LockTarget : MonoBehaviour {
	
	public Transform TargetTrans;
	private Transform ThisTrans;
	private bool isLock;

	// Use this for initialization
	void OnEnable () {
		ThisTrans = transform;
		isLock = true;
		StartCoroutine(EndLockTarget());
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(TargetTrans!=null){
			ThisTrans.position = new Vector3(TargetTrans.position.x,TargetTrans.position.y+0.3f,TargetTrans.position.z);
		}else{
			// isLock keeps a vanished target from returning the object every frame; OnEnable
			// rearms it on reuse.
			if(isLock){
				isLock = false;
				ObjectBuffer.DestroyBufferObject(gameObject);
			}
		}
	}

	IEnumerator EndLockTarget(){
		yield return new WaitForSeconds(1.8f);
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
