/*
 * Waits DelayX, then for each bulletPos spawns the optional effects and a yaw-only bullet, numTime
 * apart. After intervalTime it loops with DelayX at 0, so Delay applies only after each enable.
 */
using UnityEngine;
using System.Collections;

public class PCFlower09 : FlowerAttribute {
	
	public float Delay;
	private float DelayX;
	

	// Use this for initialization
	public void OnEnable () {
		DelayX = Delay;
		StartCoroutine(Flower());
	}
	
	void Start () {
		Init();
		curBullet = bullet;
	}

	IEnumerator Flower() {
		yield return new WaitForSeconds(DelayX);
		
		for(int j=0; j<bulletPos.Length; j++){
			if(this.enabled){
				if(effects){
					Instantiate(effects, bulletPos[j].position, Quaternion.identity);
				}
				ObjectBuffer.InstantiateObject(bullet, bulletPos[j].position, Quaternion.Euler(new Vector3(0, bulletPos[j].eulerAngles.y, 0)) );
			}
			yield return new WaitForSeconds(numTime);
		}
		yield return new WaitForSeconds(intervalTime);
		DelayX = 0;
		StartCoroutine(Flower());
	}
}
