/*
 * Runs a turret NPC: in "move" it aims its gun at the player or spins it at thisAngle degrees a
 * second. It takes 100 damage every frame the player skill is on. "dead", "destroy" or a
 * TriggerExit trigger removes it and its smoke.
 */
using UnityEngine;

public class NpcBattery : Npc {
	public float thisAngle = 150;
	public bool isLookPC;
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		if(UIManager.UIManagerScript.uiState==UIManager.UISTATE.GameRun){
			switch (state){
			case "move":
				if(PCManager.pcSkill){
					ApplyDamage(100);
				}
				if(isLookPC){
					GunRotate();
				}else{
					gunAxis.Rotate(Vector3.up*Time.deltaTime*thisAngle);
				}
				break;
			case "dead":
				if(smokeObj!=null){
					Destroy(smokeObj);
				}
				Destroy(gameObject);
				break;
			case "destroy":
				if(smokeObj!=null){
					Destroy(smokeObj);
				}
				Destroy(gameObject);
				break;
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "TriggerExit"){
			state = "destroy";
		}
	}
	
}
