/*
 * Tracks the health of one destructible boat part. Each hit flashes its renderers. When health
 * reaches zero, the part disables itself and moves to layer 0. It also spawns explosion and smoke
 * effects, swaps to the wrecked material and disables its FlowerAttribute.
 */
using UnityEngine;
using System.Collections;

public class BoatCollision : MonoBehaviour {

	public Transform[] bulletPos;
	public float maxBlood;
	public MeshRenderer[] myRender;
	public Material[] mat ;
	public FlowerAttribute flower;
	public GameObject explosion;
	public GameObject smoking;
	public Transform explosionPos;

	private GameObject smokingObj;
	private bool isFlash;
	
	void Start () {
		// Health is scaled once by the global difficulty factor; for example, 200 with a factor of
		// 1.5 becomes 300.
		maxBlood *= UIManager.gameFacilityValue;
		isFlash = false;
		if(explosionPos == null) explosionPos = transform;
		if(flower == null) flower = transform.GetComponent<FlowerAttribute>();	
	}
	
	// Update is called once per frame
	void Update () {
		// While the player skill flag is set, 100 damage is applied every frame.
		if(PCManager.pcSkill)ApplyDamage(100);
	}

	void OnDestroy(){
		if(smokingObj)Destroy(smokingObj);
	}

	void ApplyDamage(int damage){
		if(maxBlood > 0){
			Flash();
			maxBlood -= damage;
		}
		if(maxBlood <= 0){
			// Later hits still arrive with health at or below zero, so the enabled check makes the
			// death steps run only once.
			if(!enabled) return;
			enabled = false;
			gameObject.layer = 0;
			StopCoroutine("FlashChange");
			if(explosion)Instantiate(explosion, explosionPos.position, Quaternion.identity);
			if(smoking)smokingObj = Instantiate(smoking, explosionPos.position, Quaternion.identity) as GameObject;
			// mat is read by index: 0 is the normal material, 1 the hit flash and 2 the wrecked
			// look.
			for(int i = 0; i < myRender.Length; i++) myRender[i].material = mat[2];
			if(flower != null)flower.enabled = false;
		}
	}
	
	void Flash(){
		// isFlash stops a second hit from starting an overlapping flash; the coroutine clears it
		// when it ends.
		if(!isFlash){
			isFlash = true;
			StartCoroutine("FlashChange");
		}
	}
	IEnumerator FlashChange(){
		for(int i = 0; i < myRender.Length; i++) myRender[i].material = mat[1];
		yield return new WaitForSeconds(0.1f);
		for(int i = 0; i < myRender.Length; i++) myRender[i].material = mat[0];
		isFlash = false;
	}
}
