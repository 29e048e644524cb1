/*
 * Acts as a spawner placeholder that polls once per second. When it has scrolled low enough on
 * screen, it instantiates the boat prefab at its own pose, hands over speed, waypoints and
 * FlowerAttribute objects, and destroys itself.
 */
using UnityEngine;

public class CreateBoat : MonoBehaviour {

	public Transform prefab;
	public float moveSpeed;
	public float screenPos;
	public FlowerAttribute[] flower;
	public Transform[] movePos;
	private Vector3[] pos;
	private Transform thisTransform;
	
	void Start () {
		thisTransform = transform;
		pos = new Vector3[movePos.Length];
		// Waypoint positions are captured here as Vector3 values, so the boat uses these stored
		// points rather than the marker Transforms.
		for(int i = 0; i < pos.Length; i++) pos[i] = movePos[i].position;
		InvokeRepeating("CheckPos",1f ,1f);
		
	}
	
	void CheckPos(){
		// screenPos is a fraction of the screen height: with 0.8 on a 1000-pixel screen, the boat
		// spawns once this point's screen y drops below 800.
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y < Screen.height * screenPos){
			BoatCreate();
			Destroy(gameObject);
		}
	}
	
	void BoatCreate(){
		Transform boat = Instantiate(prefab, thisTransform.position, thisTransform.rotation) as Transform;
		NpcBoat npc = boat.GetComponent<NpcBoat>();
		npc.moveSpeed = moveSpeed;
		npc.movePos = pos;
		npc.flower = flower;
		// The flowers are reparented to the boat so they move with it.
		for(int i = 0; i < flower.Length; i++) flower[i].transform.parent = boat;
		boat.parent = UIManager.UIManagerScript.npcTanks;
	}
	
	void OnTriggerEnter ( Collider other  )  {
		if(other.tag =="TriggerEnter")enabled = true;
	}
}
