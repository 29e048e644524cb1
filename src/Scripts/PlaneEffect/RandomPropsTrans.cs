/*
 * Moves the pickup owned by the parent Props. It wanders among the Trans points until the player's
 * trigger touches it, then flies to the player and is collected. The switch is Props.startMove,
 * which OnTriggerEnter sets and DestroyThis clears.
 */
using UnityEngine;

public class RandomPropsTrans : MonoBehaviour
{

	public Transform[] Trans;
	public bool canMove;
	private Transform thisTrans;
	private int RandomPos;
	float t;
	
	private Props props;
	void Awake ()
	{
		thisTrans = transform;
		props = transform.parent.GetComponent<Props> ();
	}

	void Start ()
	{
		// Range(0, 16) yields 0 to 15, so Trans needs 16 entries.
		RandomPos = Random.Range (0, 16);
	}

	// Update is called once per frame
	float yVelocity;
	public float smoothTime = 3f;
	void Update ()
	{
		if (props.startMove == false) {
			if (canMove) {
				t += Time.deltaTime;
				if (t > 3) {
					t = 0;
					RandomPos = Random.Range (0, 16);
				}
				if (thisTrans.position == Trans [RandomPos].transform.position) {
					return;
				}
				// Lerp by deltaTime×0.5 closes a fraction of the remaining gap each frame, so the
				// motion eases in and does not overshoot; y is kept.
				float temp1 = Mathf.Lerp (thisTrans.position.x, Trans [RandomPos].transform.position.x, Time.deltaTime * 0.5f);
				float temp2 = Mathf.Lerp (thisTrans.position.z, Trans [RandomPos].transform.position.z, Time.deltaTime * 0.5f);
				thisTrans.position = new Vector3 (temp1, transform.position.y, temp2);
			}
		} else {
			// Homing runs only while the player is in shoot state. Within 2 units the pickup is
			// collected, with the coin sound played first for type 6.
			if (PCManager.PCManagerScript.pcObj && PCManager.PCManagerScript.pcState == PCManager.PCSTATE.shoot) {
				thisTrans.Translate ((PCManager.PCManagerScript.pcObj.position - thisTrans.position).normalized * Time.deltaTime * 45);
				if (Vector3.Distance (PCManager.PCManagerScript.pcObj.position, thisTrans.position) < 2f) {
					if(props.type == 6)
					{
						KV_Audio.KV_AudioClass.CoinAudioPlay(); 
					}
					props.DestroyThis();
				}
			}
		}

	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "PCTag" && props.startMove == false) {
			props.startMove = true;
		} else if (other.tag == "TriggerExit") {

			// Returns the parent pickup, not this child, to the pool.
			ObjectBuffer.DestroyBufferObject (thisTrans.parent.gameObject);

		}
	}
	

}
