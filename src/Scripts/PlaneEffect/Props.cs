/*
 * Drives a pickup: a spin animation by type, a slow forward drift, a 20-second lifetime, and the
 * effect applied on collection. RandomPropsTrans on a child calls DestroyThis when the player
 * reaches it. DestroyThis applies the reward chosen by type, shows a floating text effect, plays
 * the sound and returns the object to ObjectBuffer. Coins (type 6) instead bounce to a random spot
 * when enabled and are deactivated after 15 seconds.
 */
using UnityEngine;
using System.Collections;

public class Props : MonoBehaviour
{
	private Transform thisTransform;
	public Transform[] textEffect;
	public MeshRenderer[] fireRender;
	public Transform[] props;
	void Awake ()
	{
		thisTransform = transform;
	}

	void OnEnable ()
	{
		if(type == 6)
		{
			StartCoroutine(GoldBounce());
		}
	}

	int RandomAngle;
	// Use this for initialization
	void Start ()
	{

	}
	float t;
	float D1;
	void Update ()
	{
		// The timer runs before the state check, so time outside GameRun also counts toward the
		// 20-second limit.
		t += Time.deltaTime;
		if(t > 20)
		{
			t = 0;
			gameObject.SetActive(false);
		}
		
		if (UIManager.UIManagerScript.uiState != UIManager.UISTATE.GameRun) {
			return;
		}
		// PropMove1 spins props[1] to props[4], so those types need at least five entries;
		// PropMove3 uses props[0] to props[2].
		if (type == 6) {
			PropMove2 ();
		} else if (type == 2 || type == 3 || type == 7) {
			PropMove3 ();
		} else {
			PropMove1 ();
		}
		//渐渐变慢
		if (type != 6 && type != 8) {
			if (Camera.main.WorldToScreenPoint (thisTransform.position).y == Screen.height * 0.6f) {
				thisTransform.Translate (Vector3.forward * 6f * Time.deltaTime, Space.World);
			}
			else if(Camera.main.WorldToScreenPoint (thisTransform.position).y < Screen.height * 0.6f)
			{
				// Below 60% of screen height, pickups other than types 6 and 8 drift along world
				// +z at 9 units per second.
				thisTransform.Translate (Vector3.forward * 9f * Time.deltaTime, Space.World);
			}
		}

	}

	void PropMove1 ()
	{
		props [1].Rotate (Vector3.forward * Time.deltaTime * 150);
		props [2].Rotate (Vector3.right * Time.deltaTime * 150);
		props [3].Rotate (Vector3.up * Time.deltaTime * 150);
		props [4].Rotate (Vector3.forward * Time.deltaTime * -150);
	}

	void PropMove2 ()
	{
		props [0].Rotate (Vector3.forward * Time.deltaTime * -150);
	}

	void PropMove3 ()
	{
		props [0].Rotate (Vector3.forward * Time.deltaTime * 150);
		props [1].Rotate (Vector3.right * Time.deltaTime * 150);
		props [2].Rotate (Vector3.up * Time.deltaTime * 150);
	}

	void PropMove8 ()
	{
		transform.Translate (Vector3.forward * 6f * Time.deltaTime, Space.World);
	}

	int fireIndex;
	Transform effect;
	void ScreenPos ()
	{
		if (type == 6) {
			return;
		}
		Vector3 screenTowPortPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position);
		Vector3 worldPortPos = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint (screenTowPortPos);
		
		// Type 2 at fireLevel 4, and type 3, show their text only while PCManager.canFireMaxEffect
		// is set, and they clear it. No further such text appears until the flag is set again.
		// These branches keep the prefab's own position.
		if (type == 2 && PCManager.PCManagerScript.pc[PCManager.PCManagerScript.currentPC].fireLevel == 4
				&& PCManager.canFireMaxEffect)
        {
            
            PCManager.canFireMaxEffect = false;
			effect = (Transform)Instantiate (textEffect [1]);
		}else{
			if (type == 3)
            {
                if (PCManager.canFireMaxEffect)
                {
                    PCManager.canFireMaxEffect = false;
                    effect = (Transform)Instantiate(textEffect[0]);
                }
                else
                {
                    // Type 3 with the flag cleared gets no text effect at all.
                    return;
                }
					
			}else{
				effect = (Transform)Instantiate (textEffect [0]);
				// The game-camera screen position is mapped through the UI camera so the text
				// appears over the pickup, with z set to 0.
				effect.position = new Vector3 (worldPortPos.x, worldPortPos.y, 0);
			
			}
		}
		effect.parent = UIManager.UIManagerScript.texEffectsParent;

        
	}
	public int type;//0 1 2 3 4 5 6 7 8
	public AudioClip Audio;
	public bool startMove;


	public void DestroyThis ()
	{
		// Type 8, and any value not listed, gives no reward but still shows text, plays the sound
		// and goes back to the pool.
		switch (type) {
		case 0:
			PCManager.AddBlood (30);
			break;
		case 1:
			PCManager.AddLife (1);
			GameRun.game_run.ChangeLife ();
			break;
		case 2:
			PCManager.PCManagerScript.FireUp ();
			PCManager.PCManagerScript.PlaneRotation ();
			break;
		case 3:
			PCManager.PCManagerScript.FireFull ();
			PCManager.PCManagerScript.PlaneRotation ();
			break;
		case 4:
				PCManager.PCManagerScript.Wingman01 (0);
			break;
		case 5:
				PCManager.PCManagerScript.Wingman01 (1);
			break;
		case 6:
				UIManager.AddGoldTemp (10);
			break;
		case 7:
			PCManager.PCManagerScript.AddShield (1);
			GameRun.game_run.ChangeSkillNum ();
			break;
		}
		ScreenPos ();
		// Cleared before pooling so that a reused pickup starts out wandering instead of homing.
		startMove = false;
		// Coins skip this clip, because RandomPropsTrans plays the coin sound before calling
		// DestroyThis.
		if (type != 6 && Audio) {
			UIManager.PlaySound (Audio, 0.6f);
		}
		ObjectBuffer.DestroyBufferObject (gameObject);
	}
	
	IEnumerator GoldBounce()
	{
		float iRamdom = Random.Range(0.15f, 0.2f);
		// Random.Range with ints excludes the upper bound, so the offset is -7 to 7 on x and 1 to
		// 7 on z, tweened over 0.15 to 0.2 seconds.
		TweenPosition.Begin(gameObject, iRamdom, new Vector3(thisTransform.localPosition.x+Random.Range(-7, 8), thisTransform.localPosition.y, thisTransform.localPosition.z+Random.Range(1, 8)));
		yield return new WaitForSeconds(15);
		gameObject.SetActive(false);
	}
}
