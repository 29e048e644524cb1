/*
 * Drives the first boss. In each running frame it moves its parent forward 6 units a second, takes
 * skill damage, and steps a string state machine. The state machine plays idle, then idle0 and
 * idle1, and repeats idle0 and idle1, opening the FlowerAttribute or fire particles in timed
 * windows. When Boss sets "dead", one frame awards score and reward, stops firing and ends the
 * game as a win; "destroy" then makes it fall.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss01 : Boss {
	public ParticleEmitter fireParticle;
	public Transform parent;
	private Animation anima;
	
	
	// Use this for initialization
	void Start () {
		Init();
		anima = parent.animation;
		state = "move01";
		UIManager.npcBoss = new Transform[]{thisTransform};
	}

	private bool isHurted;
	// Update is called once per frame
	void Update () {
		if(UIManager.UIManagerScript.uiState==UIManager.UISTATE.GameRun){
			if(PCManager.pcSkill){
				// isHurted limits damage to once per skill activation. While pcSkill stays true
				// over many frames, only the first frame applies damage, and the flag resets when
				// pcSkill goes false.
				if(!isHurted && thisTransform.gameObject.layer == 8){
					ApplyDamage(PCManager.pcSkillDamage);
					isHurted = true;
				}
			}else{
				isHurted = false;
			}
			
			parent.Translate(Vector3.forward*Time.deltaTime*6,Space.World);
			switch(state){
			case "dead":
				UIManager.ChangeAchievement(0);
				if(reward){
					ObjectBuffer.InstantiateObject(reward, Perspective(thisTransform.position), Quaternion.identity);
				}
				UIManager.AddScore(300);
				anima.Stop();
				fireParticle.emit = false;
				flower[0].enabled = false;
				UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
				state="destroy";
				break;
			case "destroy":
				// A new Fall coroutine starts every frame here. Each one moves the boss once now
				// and once three seconds later, and all of them share g.
				StartCoroutine(Fall());
				if(thisTransform.position.y<30){
					Destroy(gameObject,7);
				}
				break;
			case "waitDestroy":
				thisTransform.Rotate(Vector3.right*Time.deltaTime*20);
				thisTransform.Translate(thisTransform.forward*Time.deltaTime*10,Space.World);
				if(thisTransform.position.y<10){
					for(int i=0; i<explosionPos.Length; i++){
						Instantiate(explosion,explosionPos[i].position,Quaternion.identity);
					}
				}
				
				break;
			case "move01":
				anima.Play("idle");
				state="anima01";
				break;
			case "move02":
				anima.Play("idle0");
				state="anima02";
				fireParticle.emit = false;
				break;
			case "move03":
				anima["idle1"].speed = 0.5f;
				anima.Play("idle1");
				state="anima03";
				flower[0].enabled = false;
				break;
			case "anima01":
				t+=Time.deltaTime;
				// t resets only once at least a second has passed and the animation has ended, so
				// the 4–6 second window opens only if idle runs longer than four seconds.
				if(t>=1f){
					if(!anima.IsPlaying("idle")){
						t=0;
						state="move02";
					}
				}
				if(t>4&&t<6){
					flower[0].enabled = true;
				}
				break;
			case "anima02":
				t+=Time.deltaTime;
				if(t>=1f){
					if(!anima.IsPlaying("idle0")){
						t=0;
						state="move03";
					}
				}
				if(t>3&&t<5){
					flower[0].enabled = true;
				}
				break;
			case "anima03":
				t+=Time.deltaTime;
				if(t>=1f){
					if(!anima.IsPlaying("idle1")){
						t=0;
						state="move02";
					}
				}
				
				if(t>2&&t<4){
					fireParticle.emit = true;
				}
				break;
			}
		}
	}
	private float g;
	IEnumerator Fall(){
		thisTransform.Translate(thisTransform.forward*6*Time.deltaTime,Space.World);
		yield return new WaitForSeconds(3);
		if(g<10){
			g++;
		}
		thisTransform.Translate(-Vector3.up*g*Time.deltaTime,Space.World);
		thisTransform.Rotate(thisTransform.forward,Time.deltaTime*180,Space.World);
		thisTransform.Translate(thisTransform.forward*10*Time.deltaTime,Space.World);
		thisTransform.Rotate(Quaternion.Euler(thisTransform.eulerAngles.x,thisTransform.eulerAngles.y,0)*-Vector3.right,Time.deltaTime*-30,Space.World);
	}
	
}
