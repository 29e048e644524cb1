/*
 * Awards 300 points once, when a ray from the game camera toward this object hits something on the
 * player layer. It then spawns a burst effect and floating text and destroys itself.
 */
using UnityEngine;

public class ScoreRay : MonoBehaviour
{
	public Transform textEffect;
	public AudioClip Audio;
	public GameObject Effect;
	
	private Transform thisTransform;
	void Awake ()
	{
		thisTransform = transform;
		// LayerMask holds a bitmask, so the layer index is shifted into a single bit.
		layer = 1 << LayerMask.NameToLayer ("player");
	}

	void Start ()
	{

	}


	RaycastHit hit;
	LayerMask layer;
	void Update ()
	{
		if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun) {
			rayScore ();
		}
	}

	void rayScore ()
	{
		// The ray is cast only during GameRun and is limited to 230 units.
		if (Physics.Raycast (UIManager.UIManagerScript.gameCameraTrans.position, thisTransform.position - UIManager.UIManagerScript.gameCameraTrans.position, out hit, 230, layer)) {
			Vector3 screenTowPortPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position);
			Vector3 worldPortPos = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint (screenTowPortPos);
			Instantiate (Effect, transform.position + new Vector3 (0f, 1f, 0f), Quaternion.Euler (new Vector3 (270, 0f, 0f)));
			Transform effect = (Transform)Instantiate (textEffect);
			effect.parent = UIManager.UIManagerScript.texEffectsParent;
			effect.position = new Vector3 (worldPortPos.x, worldPortPos.y, 0);
			UIManager.AddScore (300);
			GameObject.Destroy (gameObject);
		}
	}
}
