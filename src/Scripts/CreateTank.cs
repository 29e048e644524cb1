/*
 * Acts as a spawner placeholder that polls once per second until its screen position drops below a
 * set fraction of the screen height. It then builds a moving tank (createType 1) or a battery
 * (createType 2). It wires its FlowerAttribute to the new unit's bullet and muzzle points, parents
 * the unit under the shared NPC container and destroys itself. Any other createType destroys the
 * placeholder without spawning anything.
 */
using UnityEngine;

public class CreateTank : MonoBehaviour {

	public Transform prefab;
	public float moveSpeed;
	public float screenPos;
	public FlowerAttribute flower;
	public Transform[] movePos;
	public int createType;
	
	public bool isLookPC = true;
	public float thisAngle = 150;

	private Vector3[] pos;
	private Transform thisTransform;
	
	void Start () {
		thisTransform = transform;
		// Only tanks use waypoints, so pos stays null for batteries.
		if(createType == 1){
			pos = new Vector3[movePos.Length];
			for(int i = 0; i < pos.Length; i++) pos[i] = movePos[i].position;
		}
		
		InvokeRepeating("CheckPos",1f ,1f);
	}

	void CheckPos(){
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y < Screen.height * screenPos){
			if(createType == 1){
				TankCreate ();
			}else if(createType == 2){
				BatteryCreate ();
			}
			Destroy(gameObject);
		}
	}

	void TankCreate(){
		Transform tank = Instantiate(prefab, thisTransform.position, thisTransform.rotation) as Transform;
		NpcTank npc = tank.GetComponent<NpcTank>();
		// Path and speed are handed over right after Instantiate, so they are in place before the
		// tank's own Start runs Init.
		npc.InitValue(pos, moveSpeed);
	
		flower.transform.parent = tank;
		// The flower fires the unit's own bullet prefab from the unit's muzzle transforms.
		flower.bullet = npc.bullet;
		flower.bulletPos = npc.bulletPos;
		npc.flower = flower;
		tank.parent = UIManager.UIManagerScript.npcTanks;
	}
	
	void BatteryCreate(){
		Transform battery = Instantiate(prefab, thisTransform.position, thisTransform.rotation) as Transform;
		NpcBattery npc = battery.GetComponent<NpcBattery>();
		// isLookPC and thisAngle are passed to the battery unchanged.
		npc.isLookPC = isLookPC;
		npc.thisAngle = thisAngle;
		flower.transform.parent = battery;
		flower.bullet = npc.bullet;
		flower.bulletPos = npc.bulletPos;
		npc.flower = flower;
		battery.parent = UIManager.UIManagerScript.npcTanks;

	}
	
	void OnTriggerEnter ( Collider other  )  {
		if(other.tag =="TriggerEnter")enabled = true;
	}
}
