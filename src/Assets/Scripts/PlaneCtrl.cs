/*
 * Steers the player's plane toward the pointer and tilts a child transform to match the motion.
 * Update runs Ctrl1 each frame unless UIManager.stopMove is set. Ctrl1 keeps a target screen point
 * 100 pixels above the latest touch or mouse position. It moves the plane by its screen-normalised
 * offset from that target, at a speed chosen by UIManager.GameQuality. Flash briefly swaps the
 * materials on myRender to make the plane flash.
 */
using UnityEngine;
using System.Collections;

public class PlaneCtrl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		BiLi = (float)Screen.height / Screen.width;

		thisTransform = transform;

		// The first target is horizontally centred at 30% of screen height, so the plane drifts
		// there until the first input.
		temp_touchPoint.x = Screen.width * 0.5f;
		temp_touchPoint.y = Screen.height * 0.3f;

		thisTransform.localRotation = Quaternion.identity;
		
	}

	public MeshRenderer[] myRender;
	public Material[] mat;
	public void Flash ()
	{
		// isFlash stops a second coroutine from starting while one runs, so repeated hits within
		// 0.1 s give a single flash.
		if (isFlash == false) {
			isFlash = true;
			StartCoroutine ("FlashChange");
		}
	}

	public FireType[] fireType;

	IEnumerator FlashChange ()
	{
		for (int i = 0; i < myRender.Length; i++) {
			// mat[1] is shown for 0.1 s, then every renderer is set to mat[0], whatever material
			// it had before.
			myRender [i].material = mat [1];
		}
		yield return new WaitForSeconds (0.1f);

		for (int i = 0; i < myRender.Length; i++) {
			myRender [i].material = mat [0];
		}
		isFlash = false;
	}
	
	public Transform rotate;
	Transform thisTransform;
	Vector2 temp_touchPoint;
	bool isFlash;
	float BiLi;
	float _angle1;
	float _angle;
	// Update is called once per frame
	void Update ()
	{
		if (UIManager.stopMove == false) {
			Ctrl1 ();
		}
	}

	private Vector2 FirstV2;
	private Vector2 LastV2;
	private Vector2 CurV2;
	private Vector2 FirstPlaneV3;
	private Vector2 LastPlaneV3;
	private Vector2 curPlaneV3;
	void KV_Ctrl ()
	{
		if (Input.GetMouseButtonDown (0)) {
			FirstV2 = Input.mousePosition;
			FirstPlaneV3 = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position);
		}
		if (Input.GetMouseButton (0)) {
			
			LastV2 = Input.mousePosition;
			CurV2.y = (LastV2.y - FirstV2.y) / Screen.height;
			CurV2.x = (LastV2.x - FirstV2.x) / Screen.width;

			if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).x <= Screen.width * 0.1f && CurV2.x < 0) {
				CurV2.x = -CurV2.x;
			}
			if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).x >= Screen.width * 0.9f && CurV2.x > 0) {
				CurV2.x = -CurV2.x;
			}
			if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y <= Screen.height * 0.1f && CurV2.y < 0) {
				CurV2.y = -CurV2.y;
			}
			if (UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position).y >= Screen.height * 0.9f && CurV2.y > 0) {
				CurV2.y = -CurV2.y;
			}

			if (CurV2.x > 0.08 || CurV2.x < -0.08 || CurV2.y > 0.08 || CurV2.y < -0.08) {
				CurV2.x = 0;
				CurV2.y = 0;
			}
			
			Debug.Log (CurV2.x + " " + CurV2.y);
			
			LastPlaneV3 = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position);
			curPlaneV3 = LastPlaneV3 - FirstPlaneV3;

			slope.x = CurV2.y - curPlaneV3.y / Screen.height;
			slope.z = CurV2.x - curPlaneV3.x / Screen.width;
			
			thisTransform.position += new Vector3 (slope.z, 0, slope.x) * Time.deltaTime * 1000;
			
		}
	}
	Vector3 slope = new Vector3 ();
	private float x;
	private float z;
	public float smoothTime = 0.3f;
	void Ctrl1 ()
	{
		if (Input.touchCount > 0) {
			// A touch updates the target only while it is moving, and touches in the top 15% of
			// the screen are ignored. The target keeps its last value after release, so the plane
			// keeps heading toward it.
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (Input.GetTouch (0).position.y <= Screen.height * 0.85f) {
					temp_touchPoint.x = Input.GetTouch (0).position.x;
					temp_touchPoint.y = Input.GetTouch (0).position.y + 100;
				}
			}
		} else if (Input.GetMouseButton (0)) {
			if (Input.mousePosition.y <= Screen.height * 0.85f) {
				temp_touchPoint.x = Input.mousePosition.x;
				temp_touchPoint.y = Input.mousePosition.y + 100;
			}
		}
		
		Vector3 screenTowPortPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position);
		
		// Offsets are divided by the screen size so speed does not depend on resolution. Example
		// on 1080x1920: a touch at (540, 800) gives a target of (540, 900). With the plane at
		// screen (540, 700), slope.x = 200/1920 ≈ 0.104 and slope.z = 0. At quality 0 the plane
		// then moves about 41.7 units per second along world z, slowing as the gap closes.
		slope.x = (temp_touchPoint.y - screenTowPortPos.y) / Screen.height;
		slope.z = (temp_touchPoint.x - screenTowPortPos.x) / Screen.width;
		
		
		// Pitch follows the vertical offset (×80) and roll the horizontal one (×-1000), eased in
		// by Slerp with factor deltaTime×10.
		rotate.rotation = Quaternion.Slerp (rotate.rotation, Quaternion.Euler (slope.x * 80, 0, -slope.z * 1000), Time.deltaTime * 10);
		
		// Quality 0 uses gain 400; any other value uses 500.
		if (UIManager.GameQuality == 0) {
			thisTransform.position += new Vector3 (slope.z, 0, slope.x) * Time.deltaTime * 400;
		} else {
			thisTransform.position += new Vector3 (slope.z, 0, slope.x) * Time.deltaTime * 500;
		}
	}
	Vector3 StartPos;
	Vector3 LastPos;

	void Ctrl2 ()
	{
		if (Input.touchCount > 0) {
			x = thisTransform.position.x;
			z = thisTransform.position.z;
			StartPos = Input.GetTouch (0).position;
			if (Input.GetTouch (0).phase == TouchPhase.Moved) {
				if (Input.GetTouch (0).position.y <= Screen.height * 0.85f) {
					LastPos.x = Input.GetTouch (0).position.x;
					LastPos.y = Input.GetTouch (0).position.y;
				}
			}
		} else if (Input.GetMouseButton (0)) {
			x = thisTransform.position.x;
			z = thisTransform.position.z;
			StartPos = Input.mousePosition;
			if (Input.mousePosition.y <= Screen.height * 0.85f && Input.GetMouseButtonUp (0)) {
				LastPos.x = Input.mousePosition.x;
				LastPos.y = Input.mousePosition.y;
			}
		} 
		Vector3 screenTowPortPos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint (thisTransform.position);
		
		slope.x = (LastPos.y - StartPos.y) / Screen.height;
		slope.z = (LastPos.x - StartPos.x) / Screen.width;

		if (slope.x > 0) {
			z -= 200f / Screen.height;
		}
		if (slope.x < 0) {
			z += 200f / Screen.height;
		}
		if (slope.z > 0) {
			x += 200f / Screen.width;
		}
		if (slope.z < 0) {
			x -= 200f / Screen.width;
		}
		
		rotate.rotation = Quaternion.Slerp (rotate.rotation, Quaternion.Euler (slope.x * 80, 0, -slope.z * 1200), Time.deltaTime * 5);
		thisTransform.position += new Vector3 (slope.z, 0, slope.x) * Time.deltaTime * 10;
		StartPos = LastPos;
	}
}
