/*
 * Fires one bullet at each bulletPos in turn, plus one at the same index of bulletPos1 when that
 * has entries. It waits intervalTime after each and then restarts.
 */
using UnityEngine;
using System.Collections;

public class PCFlower08 : FlowerAttribute {
	public Transform[] bulletPos1;

	void Start () {
		Init();
	}

	public void OnEnable(){
		StartCoroutine(Flower());
	}
	
	IEnumerator Flower() {
		yield return new WaitForSeconds(0);
		
		for(int j=0; j<bulletPos.Length; j++){
			if(this.enabled){
				ObjectBuffer.InstantiateObject(bullet, bulletPos[j].position, Quaternion.Euler(new Vector3(0, bulletPos[j].eulerAngles.y, 0)) );
				// A non-empty bulletPos1 needs at least as many entries as bulletPos.
				if(bulletPos1.Length!=0){
					ObjectBuffer.InstantiateObject(bullet, bulletPos1[j].position, Quaternion.Euler(new Vector3(0, bulletPos1[j].eulerAngles.y, 0)) );
				}
			}
			yield return new WaitForSeconds(intervalTime);
		}
		StartCoroutine(Flower());
	}
}
