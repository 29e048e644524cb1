/*
 * Runs a pooled homing shot: each enable picks a target, and the shot waits at stopPos until
 * GoToTarget aims it, then flies 280 units a second for up to 0.3 seconds. Each LateUpdate casts a
 * ray from the camera through the bullet against the Enemy layer. A hit adds combo, may spawn a
 * particle and sound, sends ApplyDamage and returns the object to ObjectBuffer.
 */
using UnityEngine;

public class PCBullet05 : MonoBehaviour {
	public int damage;
	public GameObject smorkObj;
	
	[HideInInspector]
	public Transform stopPos;
	
	private int curDamage;
	private bool startMove;
	private Transform target;
	protected Transform thisTrans;
	private LayerMask layer;
	
	public GameObject LockTargetPrefab;
	private GameObject LockTargetObj;
	
	public GameObject BulletHitParticle;
	
	private float t;
	private RaycastHit hit;
	
	void Start () {
		thisTrans = transform;
	
		layer = 1 << LayerMask.NameToLayer("Enemy");
		float addPer = PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireAtt/10.0f;
		// Start runs once per instance, so pooled reuse keeps this value. With damage 10 and
		// fireAtt 3, 10+0.3*10=13, minus 2 gives 11; damage 2 with fireAtt 0 gives 0, which is
		// raised to 1.
		curDamage = (int)(damage+addPer*damage);
		curDamage -= 2;
		
		if(curDamage<=0) curDamage = 1;
	}
	
	
	void OnEnable(){
		t=0;
		target = null;
		smorkObj.SetActive(false);
		
		startMove = false;
		GetTarget();
	}
	
	void OnDisable(){
		// Stops a pending GoToTarget from firing after the object goes back to the pool.
		CancelInvoke("GoToTarget");
	}
	
	
	void GetTarget(){
		if(UIManager.UIManagerScript==null || PCManager.PCManagerScript.pcObj==null) return;
		
		int j1 = UIManager.UIManagerScript.npcTanks.childCount;
		// Sized to every child, but only the first Count1 entries hold on-screen tanks, and
		// Random.Range(0, Count1) picks only among those.
		Transform[] tankProList = new Transform[j1];
		int Count1 = 0;
		for(int i=0;i<j1;i++){
			Vector3 screenPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(UIManager.UIManagerScript.npcTanks.GetChild(i).position);
			if(screenPos.x>0.1f && screenPos.x<Screen.width-0.1f && screenPos.y>0.1f && screenPos.y<Screen.height-0.1f){
				tankProList[Count1] = UIManager.UIManagerScript.npcTanks.GetChild(i);
				Count1++;
			}
		}
	
	
		int j2 = UIManager.UIManagerScript.npcPlanes.childCount;
		Transform[] planeProList = new Transform[j2];
		int Count2 = 0;
		for(int i=0;i<j2;i++){
			Vector3 screenPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(UIManager.UIManagerScript.npcPlanes.GetChild(i).position);
			if(screenPos.x>0.1f && screenPos.x<Screen.width-0.1f && screenPos.y>0.1f && screenPos.y<Screen.height-0.1f){
				planeProList[Count2] = UIManager.UIManagerScript.npcPlanes.GetChild(i);
				Count2++;
			}
		}
		
		if(PCManager.PCManagerScript.pcObj==null) return;
	
		// On-screen planes win over tanks, and a plane is aimed at through its first child. A boss
		// is used only when neither is visible, and only if it is on layer 8.
		if(Count2!=0){
			target = planeProList[Random.Range(0,Count2)].GetChild(0);
		}else if(Count1!=0){
			target = tankProList[Random.Range(0,Count1)];
		}else if(target==null){
			for(int i=0;i<UIManager.npcBoss.Length;i++){
				if(UIManager.npcBoss[i] && UIManager.npcBoss[i].gameObject.layer == 8){
					target = UIManager.npcBoss[i];
					Invoke("GoToTarget",0f);
					return;
				}
			}
		}
		Invoke("GoToTarget",0f);
	}
	
	
	void GoToTarget(){
		smorkObj.SetActive(true);
		startMove = true;
		
		if(target!=null){
			if(target.gameObject.layer!=8){
				target = null;
				return;
			}
			Ray ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, target.position-UIManager.UIManagerScript.gameCameraTrans.position);
			float angle = Vector3.Angle(ray.direction, Vector3.down);
			// Same projection as Boss.Perspective with a fixed depth of 40: the point on the
			// camera ray toward the target, 40 units below the camera.
			Vector3 pos = ray.GetPoint(40/Mathf.Cos(angle/180.0f*Mathf.PI));
			
			thisTrans.rotation = Quaternion.LookRotation(pos-thisTrans.position);
		}else{
			thisTrans.eulerAngles = new Vector3(0,thisTrans.eulerAngles.y,0);
		}
	}
	
	
	void LateUpdate () {
		if(UIManager.UIManagerScript.uiState==UIManager.UISTATE.GameRun){
			if(!startMove){
				// Until GoToTarget runs, the shot is held on its spawn mount; without a mount it
				// is returned to the pool.
				if(stopPos){
					thisTrans.position = stopPos.position;
				}else{
					DestroyThis();
				}
				return;
			}
			rayTest();
			
			t+=Time.deltaTime;
			thisTrans.Translate(Vector3.forward * Time.deltaTime*280,Space.Self);
			
			if(t>0.3f){
				DestroyThis();
			}
		}
		
		
	}
	
	void rayTest(){
		Ray ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, thisTrans.position-UIManager.UIManagerScript.gameCameraTrans.position);
		if(Physics.Raycast(ray,out hit,230,layer)){
			UIManager.AddCombo();
			if(BulletHitParticle!=null && UIManager.GameQuality==1){
				Instantiate(BulletHitParticle, thisTrans.position, Quaternion.identity);
			}
			if(PCManager.PCManagerScript.pc[ PCManager.PCManagerScript.currentPC ].fireLevel<4){
				KV_Audio.KV_AudioClass.BulletAudioPlay();
			}
			hit.transform.SendMessage("ApplyDamage", curDamage);
			
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
	
	
	
	void DestroyThis () {
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
