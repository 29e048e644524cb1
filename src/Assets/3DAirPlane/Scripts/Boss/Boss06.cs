/*
 * Runs a single-body boss moved through its parent, which drifts forward at 6 per second. It plays
 * an intro clip, then switches to its loop clip and arms flower[0]. Its remaining health fraction
 * decides which of two flower guns fire. After death it sinks while a material dissolve amount
 * climbs to 1, and then it is destroyed.
 */
using UnityEngine;

// Boss 6 白厄狂神
public class Boss06 : Boss {
	public ParticleEmitter[] emitter;
	public Transform parent;
	public Animation anim;
	private int startBlood;
	private bool isHurted;
	private float amount;
	void Start () {
		mat[2].SetFloat("_Amount",0);
		Init ();
		startBlood = maxBlood;
		state = "move1";
		anim.Play ("Boss06_01");
		UIManager.npcBoss = new Transform[]{thisTransform};
	}

	void Update () {
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			if (PCManager.pcSkill) {
				if (!isHurted && thisTransform.gameObject.layer == 8) {
					ApplyDamage  (PCManager.pcSkillDamage);
					isHurted = true;
				}
			}else {
				isHurted = false;
			}
			parent.Translate (Vector3.forward * Time.deltaTime*6,Space.World);
			switch (state) {
			case "move1" :
				// move1 waits until the intro clip reports playing, so that move2 cannot see it as
				// stopped before it has started.
				if (anim.IsPlaying ("Boss06_01")) {
					state = "move2";
				}
				break;
			case  "move2" :
				if (anim.IsPlaying ("Boss06_01") == false) {
					anim.Play ("Boss06");
					flower [0].enabled = true;
					state = "shoot1";
				}
				break;
			case "shoot1" :
				// The float cast avoids integer division. With startBlood 1000, a maxBlood of 600
				// gives 0.6, so flower[1] fires alone; 400 turns flower[1] off; 200 fires both. At
				// 0.7 and above, nothing changes.
				if ((float)maxBlood / startBlood < 0.3f) {
					flower[0].enabled = true;
					flower[1].enabled = true;
				} else if ((float)maxBlood / startBlood <0.5f) {
					flower[1].enabled = false;
				} else if((float)maxBlood / startBlood < 0.7f){
					flower[0].enabled = false;
					flower[1].enabled = true;
				}
				break;
			case "dead" :
				if (reward) {
					ObjectBuffer.InstantiateObject (reward, Perspective (thisTransform.position), Quaternion.identity);
				}
				UIManager.AddScore (300);
				UIManager.UIManagerScript.GameOver (UIManager.UISTATE.GameWin);
				anim.Stop();
				state= "waitDestroy";	
				flower [0].enabled = false;
				flower [1].enabled = false; 
				emitter[0].emit=false;
				emitter[1].emit=false;
				break;
			case "waitDestroy" :
				parent.Translate (Vector3.down*Time.deltaTime*3,Space.World);
				// The amount rises by 0.1 per second, so the dissolve takes about 10 seconds.
				// Destroy takes effect after this frame, so the SetFloat below still runs.
				amount+=Time.deltaTime*0.1f;
				if(amount  >1){
					amount = 1 ;
					Destroy(gameObject);
				}
				mat[2].SetFloat("_Amount",amount);
				break;
			}
		}
	
	}
}
