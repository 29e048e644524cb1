/*
 * Plays an explosion sound, then spawns each configured part after its own delay at an offset from
 * this object. It destroys this object once the longest-lived particle emitter should have
 * finished.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ExplosionPart
{
	public GameObject gameObject;
	public float delay;
	public bool hqOnly;
	
	public float yOffset;
	public float zOffset;
	public float xOffset;
}

public class ExploControl : MonoBehaviour 
{
	public ExplosionPart[] ambientEmitters;
	
	public AudioClip exploClip;
	
	public float volume = 1;
	
	void Start () 
	{
		float maxEnergy = 0;
		
		//爆炸声音
		if(exploClip)
		{
			UIManager.PlaySound(exploClip, volume);
		}
		
		for (int i=0;i<ambientEmitters.Length;i++)
		{
			StartCoroutine(InstantiateDelayed(ambientEmitters[i]));

			// Only parts with a particle emitter extend the lifetime. For example, a delay of 0.3
			// and a maxEnergy of 2 give 2.3, so the object lives 2.8 seconds. With no emitters it
			// is destroyed after 0.5 seconds.
			if (ambientEmitters[i].gameObject.particleEmitter)
				maxEnergy = Mathf.Max(maxEnergy, ambientEmitters[i].delay + ambientEmitters[i].gameObject.particleEmitter.maxEnergy);
		}
		
		Destroy(this.gameObject, maxEnergy + 0.5f); // We add a little 0.5 second that seems to remove a quite noticeable cut off in the dying particles
	}
	
	IEnumerator InstantiateDelayed (ExplosionPart go) 
	{

		// Offsets are applied along world axes, not this object's rotation, and spawned parts get
		// no rotation.
		yield return new WaitForSeconds(go.delay);

		Instantiate(go.gameObject, transform.position + Vector3.up * go.yOffset + Vector3.forward * go.zOffset + Vector3.right * go.xOffset, Quaternion.identity);
	}
}
