/*
 * Removes enemies that enter this trigger: a collider named Boss or tagged NpcPlaneTag has its
 * parent object destroyed. A particle effect is spawned first, but only when one is set and game
 * quality is high. For the boss, CountTarget places the effect along the camera ray rather than at
 * the boss itself.
 */
using UnityEngine;

public class TerrainCollision : MonoBehaviour
{
	public GameObject destroyParticle;
	public GameObject destroyParticle1;
	Transform thisTransform;
	Ray ray;
	
	float angle;
	float h;
	void Start ()
	{
		thisTransform = transform;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(other.name == "Boss")
		{
			if(destroyParticle1 && UIManager.GameQuality == (int)UIManager.QUALITYSTATE.HiGH)
			{
				Instantiate(destroyParticle1,CountTarget(other.transform),Quaternion.identity);
			}
			
			Destroy(other.gameObject.transform.parent.gameObject);
		}
		else if(other.tag == "NpcPlaneTag")
		{
			if(destroyParticle && UIManager.GameQuality == (int)UIManager.QUALITYSTATE.HiGH)
			{
				Instantiate(destroyParticle,other.transform.position,Quaternion.identity);
			}
			
			Destroy(other.transform.parent.gameObject);
		}
		
	}
	
	void Update()
	{
		thisTransform.position = thisTransform.position + Vector3.up * 0;
	}
	
	public Vector3 CountTarget(Transform tra)
	{
		ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, tra.position - UIManager.UIManagerScript.gameCameraTrans.position);
		angle = Vector3.Angle(ray.direction,Vector3.down);	
		h = 10;
		// The cosine of the ray's angle from straight down turns a vertical drop of 10 into a
		// distance along the ray. For example, at 60 degrees the point lies 20 units out, which is
		// 10 units below the camera.
		return ray.GetPoint(h/Mathf.Cos(angle/180 * Mathf.PI));
	}
}
