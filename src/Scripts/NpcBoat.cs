/*
 * Drives a multi-part enemy boat along waypoints from its spawner, sets up its turret parts by
 * type and tracks whether it is on screen for UIManager.ScreenNpcNum. Each attack object is
 * destroyed separately. The boat counts as killed once all of them sit on layer 0; it then awards
 * kill count and 30 points and spawns a reward. A "TriggerExit" trigger sets the state to
 * "destroy", which removes the boat on the next update.
 */
using UnityEngine;

public class NpcBoat : MonoBehaviour {

	public int id;

	public GameObject reward;

	[HideInInspector]
	public float moveSpeed;

	[HideInInspector]
	public FlowerAttribute[] flower;

	public GameObject[] attackObj;
	public BoatCollision[] boatCollision;
	public Transform[] axi;

	public int type;

	public Animation[] anima;


	[HideInInspector]
	public Vector3[] movePos = new Vector3[0];

	protected string state;

	private int movePosIndex;

	private bool waitDestroy;

	protected Transform thisTransform;

	private bool inScreen;
	
	void Start () {
		thisTransform = transform;
		// Type 5 starts its two rotor animations. Type 0 gives each BoatCollision the flower at
		// the same index, so flower needs at least as many entries as boatCollision.
		if(type == 5){
			anima[0].Play("Rotate01");
			anima[1].Play("Rotate02");
		}else
		if(type == 0){
			for(int i = 0; i < boatCollision.Length; i++){
				boatCollision[i].flower = flower[i];
				// Each flower fires from its own part's muzzle transforms.
				boatCollision[i].flower.bulletPos = boatCollision[i].bulletPos;
				boatCollision[i].flower.enabled = true;
			}
		}
		InvokeRepeating("CheckInScreen", 1f, 0.5f);
		state = "move";
		
	}
	
	public void OnDestroy(){
		if(inScreen){
			inScreen = false;
			UIManager.ScreenNpcNum--;
		}
	}
	
	void CheckInScreen(){
		Vector3 t = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
		if(t.x > 0 && t.x < Screen.width && t.y >0 && t.y < Screen.height){
			inScreen = true;
			UIManager.ScreenNpcNum++;
			CancelInvoke("CheckInScreen");
			InvokeRepeating("CheckOutScreen", 1f, 0.5f);
		}
	}
	
	void CheckOutScreen(){
		if(inScreen){
			Vector3 t = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
			if(t.x < 0 || t.x > Screen.width || t.y <0 || t.y > Screen.height){
				UIManager.ScreenNpcNum--;
				inScreen = false;
			}
		}
		if(!inScreen)CancelInvoke("CheckOutScreen");
	}
	
	void Update(){
		// Nothing here runs outside the game-running UI state, so movement and death handling
		// pause with the game.
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun){
			switch(state)
			{
			case "move":
				Move();
				if(type == 3){
					// A part turns only while its object is still on layer 8.
					if(attackObj[1].layer == 8)axi[0].Rotate(Time.deltaTime * 80 * Vector3.up);
					if(attackObj[2].layer == 8)GunRotate(axi[1]);
				}else if(type == 5){
					if(attackObj[2].layer == 8)axi[0].Rotate(Time.deltaTime * 80 * Vector3.up);
					if(attackObj[3].layer == 8)axi[1].Rotate(-Time.deltaTime * 80 * Vector3.up);
					
					// For type 5, each rotor animation keeps playing only while its matching part
					// is still on layer 8.
					if(attackObj[0].layer != 8){
						anima[0].Stop();
					}else{
						if(!anima[0].isPlaying)anima[0].Play("Rotate01");
					}
					
					if(attackObj[1].layer != 8){
						anima[1].Stop();
					}else{
						if(!anima[1].isPlaying)anima[1].Play("Rotate02");
					}
					
				}
				
				// Any part not yet on layer 0 ends Update for this frame; only when every part is
				// on layer 0 does the boat switch to "dead".
				for(int i = 0; i < attackObj.Length; i++)if(attackObj[i].layer != 0) return;
				state = "dead";
				break;
			// Death handling runs for one frame only. After that, "waitdestroy" matches no case,
			// so the wreck stays until a TriggerExit sets "destroy".
			case "dead":
				CancelInvoke("CheckInScreen");
				if(inScreen){
					inScreen = false;
					UIManager.ScreenNpcNum--;
				}
				UIManager.AddEnemy(id);
				UIManager.AddScore(30);
				waitDestroy = true;
				transform.parent = null;
				if(type == 5){
					anima[0].Stop();
					anima[1].Stop();
				}
				// The reward is placed where the camera ray through the wreck meets the plane set
				// by UIManager.h.
				if(reward)Instantiate(reward, Perspective(thisTransform.position), Quaternion.identity);
				state = "waitdestroy";
				break;
			case "destroy":
				Destroy(gameObject);
				break;
			}
		}
	}
	
	//gun turn
	public void GunRotate(Transform axi){
		if( PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death && PCManager.PCManagerScript.pcObj ){
			Quaternion targetRotation = Quaternion.LookRotation( PCManager.PCManagerScript.pcObj.position - Perspective(axi.position));
			// Turns the given axis toward the player by yaw only, approaching the target at 5
			// times deltaTime per frame.
			axi.rotation = Quaternion.Slerp(axi.rotation , Quaternion.Euler(0 , targetRotation.eulerAngles.y , 0) , Time.deltaTime * 5); 
		}
	}

	//透视调整
	//Adjustment transmission
	public Vector3 Perspective(Vector3 targetPos){
		ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, targetPos - UIManager.UIManagerScript.gameCameraTrans.position);
		rayAngle = Vector3.Angle(ray.direction, Vector3.down);
		// Returns the point along the camera ray whose vertical drop from the camera equals
		// UIManager.h.
		return ray.GetPoint(UIManager.h / Mathf.Cos(rayAngle/180 * Mathf.PI));
	}
	Ray ray;
	float rayAngle;
	
	//boat move
	private Quaternion angle;
	void Move()
	{
		// Once the last waypoint is passed, the boat stops moving.
		if(movePosIndex < movePos.Length){
			// The boat always moves along its facing while steering toward the current waypoint,
			// so it follows curves rather than straight lines.
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
			angle = Quaternion.LookRotation(movePos[movePosIndex] - thisTransform.position);
			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, angle, Time.deltaTime * 5);
			// A waypoint counts as reached within moveSpeed units: with speed 5, anything closer
			// than 5 units advances the index.
			if(Vector3.Distance(thisTransform.position, movePos[movePosIndex]) < moveSpeed)
			{
				movePosIndex ++;
				waitDestroy = true;
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "TriggerExit"){
			state = "destroy";
		}
	}
}
