/*
 * Loops timed volleys with EachTime between mounts. It gives each bullet its mount as stopPos,
 * through the bullet component chosen by type 1 to 4.
 */
using UnityEngine;
using System.Collections;

public class PCFlower03 : FlowerAttribute {
	
	public float Delay;
	public float EachTime;
	public int type = 1;
	/// <summary>
	/// Static, so all instances share it: any OnEnable sets it to that instance's Delay, and any
	/// finished cycle sets it to 0.
	/// </summary>
	private static float DelayX;
	

	// Use this for initialization
	public void OnEnable () {
		DelayX = Delay;
		StartCoroutine(Flower());
	}
	
	void Start () {
		Init();
	}
	
	IEnumerator Flower() {
		yield return new WaitForSeconds(DelayX);
		
		for(int i=0; i<num; i++){
			for(int j=0; j<bulletPos.Length; j++){
				// Coroutines keep running while the component is disabled, so this check only
				// skips spawning.
				if(this.enabled){
					GameObject bulletObj = ObjectBuffer.InstantiateObject(bullet, bulletPos[j].position, Quaternion.Euler(new Vector3(0, bulletPos[j].eulerAngles.y, 0)) );
					if(type == 1){
						bulletObj.GetComponent<PCBullet02>().stopPos = bulletPos[j];
					}else if(type == 2){
						bulletObj.GetComponent<Bullet03>().stopPos = bulletPos[j];
					}else if(type == 3){
						bulletObj.GetComponent<PCBullet04>().stopPos = bulletPos[j];
					}else if(type == 4){
						bulletObj.GetComponent<PCBullet05>().stopPos = bulletPos[j];
					}
				}
				yield return new WaitForSeconds(EachTime);
			}
			yield return new WaitForSeconds(numTime);
		}
		yield return new WaitForSeconds(intervalTime);
		DelayX = 0;
		StartCoroutine(Flower());
	}
}
