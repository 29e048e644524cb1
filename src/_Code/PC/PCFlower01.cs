/*
 * Fires num rounds of one yaw-only bullet per bulletPos, numTime apart, then waits intervalTime
 * and loops.
 */
using UnityEngine;
using System.Collections;

public class PCFlower01 : FlowerAttribute {

	void Start () {
		Init();
	}

	public void OnEnable(){
		// Stopping by name keeps a re-enable from running two loops, and the restart is also by
		// name so this stop still reaches it.
		StopCoroutine("Flower");
		StartCoroutine("Flower");
	}
	
	IEnumerator Flower() {
		yield return new WaitForSeconds(0);
		
		for(int i=0; i<num; i++){
			for(int j=0; j<bulletPos.Length; j++){
				if(this.enabled){
					ObjectBuffer.InstantiateObject(bullet, bulletPos[j].position, Quaternion.Euler(new Vector3(0, bulletPos[j].eulerAngles.y, 0)) );
				}
			}
			yield return new WaitForSeconds(numTime);
		}
		yield return new WaitForSeconds(intervalTime);
		StartCoroutine("Flower");
	}
}
