/*
 * Holds a boss's health, hit flash and death effects for subclasses. ApplyDamage lowers maxBlood
 * and briefly shows mat[1]. At zero or below it shows mat[2], chains explosions, sets state to
 * "dead" and moves the object to layer 0.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour {
	public int maxBlood;
	public FlowerAttribute[] flower;
	
	public MeshRenderer[] myRender;
	public Material[] mat;
	public GameObject explosion;
	public GameObject[] explosions;
	public Transform[] explosionPos;
	public GameObject smoke;
	public GameObject reward;
	
	protected string state;
	protected float t;
	protected Transform thisTransform;
	private bool isFlash;
	
	
	public bool isBoom;
	public void Init(){
		if(UIManager.gameFacilityValue==2){
			maxBlood = (int)(maxBlood*1.5f);
		}
		
		if(thisTransform == null){
			thisTransform = transform;
		} 
		if(flower.Length==0){
			flower = GetComponents<FlowerAttribute>();
		}
	}
	
	public void ApplyDamage (int damage) {
		if(maxBlood > 0){
			Flash();
			maxBlood -= damage;
		}
		if(maxBlood <= 0){
			// FlashChange is started by name in Flash, and only that lets this string-based stop
			// end it before it restores mat[0] over the death material.
			StopCoroutine("FlashChange");
			StartCoroutine(PlayBoom());
			for(int i=0;i<myRender.Length;i++) 
				myRender[i].material = mat[2];
			state = "dead";
			thisTransform.gameObject.layer = 0;
			
			GameObject.Find("Pause").GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	
	
	
	IEnumerator PlayBoom(){
		for(int i=0; i<explosionPos.Length; i++){
			yield return new WaitForSeconds(0.4f);
			Instantiate(explosion,explosionPos[i].position,Quaternion.identity);
		}
	}
	
	void Flash () {
		if(!isFlash)
		{
			isFlash = true;
			StartCoroutine("FlashChange");
		}
	}
	
	IEnumerator FlashChange(){
		for(int i=0;i<myRender.Length;i++) myRender[i].material = mat[1];
		yield return new WaitForSeconds(0.1f);
		for(int i=0;i<myRender.Length;i++) myRender[i].material = mat[0];
		isFlash = false;
	}
	
	public Vector3 Perspective(Vector3 targetPos){
		ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, targetPos-UIManager.UIManagerScript.gameCameraTrans.position);
		a = Vector3.Angle(ray.direction, Vector3.down);
		// Walks h/cos(angle from straight down) along the camera ray, which lands h below the
		// camera; with h 40 at 60° that is 80 units.
		return ray.GetPoint(UIManager.h/Mathf.Cos(a/180.0f*Mathf.PI));
	}
	
	Ray ray;
	float a;
}
