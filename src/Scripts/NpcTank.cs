/*
 * Implements an enemy tank built on Npc. The spawner calls InitValue with waypoints and speed, and
 * Start runs Init. Each running frame, the tank drives toward its waypoints and aims its gun at
 * the player. It keeps doing so until it is killed or touches a "TriggerExit" trigger, after which
 * it is destroyed together with its smoke.
 */
using UnityEngine;

public class NpcTank : Npc {

	private int movePosIndex;

	private bool waitDestroy;

	/// <summary>
	/// Starts empty, so Move does nothing unless InitValue supplies a path.
	/// </summary>
	private Vector3[] movePos = new Vector3[0];


	public void InitValue( Vector3[] MovePos, float Speed){
		movePos = MovePos;
		moveSpeed = Speed;
	}
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	
	void Update(){
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun){
			switch(state)
			{
			case "move":
				Move();
				GunRotate();
				// While the player skill flag is set, 100 damage is applied every frame.
				if(PCManager.pcSkill)ApplyDamage(100);
				break;
			// ApplyDamage sets "dead" after spawning its effects, so the tank and its smoke are
			// removed on the next Update.
			case "dead":
				if(flower != null)flower.enabled = false;
				if(smokeObj)Destroy(smokeObj);
				Destroy(gameObject);
				break;
			case "destroy":
				if(smokeObj)Destroy(smokeObj);
				Destroy(gameObject);
				break;
			}
		}
	}
	
	void Move()
	{
		if(movePosIndex < movePos.Length){
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
			Quaternion angle = Quaternion.LookRotation(movePos[movePosIndex] - thisTransform.position);
			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, angle, Time.deltaTime * 5);
			// A waypoint counts as reached within moveSpeed units, which advances the index to the
			// next point.
			if(Vector3.Distance(thisTransform.position, movePos[movePosIndex]) < moveSpeed)
			{
				movePosIndex ++;
				if(!waitDestroy){
					waitDestroy = true;
				}
			}
			
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "TriggerExit"){
			state = "destroy";
		}
	}
	
}
