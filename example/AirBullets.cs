// The bullets: the player's (PCBullet02, Bullet03, PCBullet04, PCBullet05, fired by the plane's flowers) and
// the enemies' (tagged NPC_Bullet, a ParticleEmitter whose particles ParticleCollider tests against the plane).
using UnityEngine;

public static class Bullets
{
	public static GameObject Player<T>(string name, int damage, Transform holder) where T : PCBullet05
	{
		GameObject go = B.Go(name, holder);
		T b = B.Add<T>(go);
		b.damage = damage;
		b.smorkObj = B.Go("Smoke", go.transform);
		b.LockTargetPrefab = Drops.Prefab("LockTarget");
		b.BulletHitParticle = Drops.Prefab("Miss");
		return go;
	}

	public static GameObject Npc(string name, Transform holder)
	{
		GameObject go = B.Go(name, holder, "NPC_Bullet");
		B.Add<ParticleEmitter>(go);
		B.Add<ParticleCollider>(go).Demage = 3;
		B.Add<AirBullet>(go);
		return go;
	}
}

// Stand-in for what Unity's legacy particle system did for an enemy bullet (the game has no bullet script):
// its one particle flies along the bullet's forward at a fixed speed; when ParticleCollider spends it (energy 0)
// or its energy runs out, the bullet goes back to the ObjectBuffer.
public class AirBullet : MonoBehaviour
{
	public float speed = 20;
	public float life = 3;

	void OnEnable()
	{
		Particle p = new Particle();
		p.position = transform.position;
		p.energy = life;
		particleEmitter.particles = new Particle[] { p };
	}

	void Update()
	{
		if (UIManager.UIManagerScript.uiState != UIManager.UISTATE.GameRun)
			return;
		Particle[] ps = particleEmitter.particles;
		if (ps.Length == 0 || ps[0].energy <= 0)
		{
			ObjectBuffer.DestroyBufferObject(gameObject);
			return;
		}
		transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
		ps[0].position = transform.position;
		ps[0].energy -= Time.deltaTime;
		particleEmitter.particles = ps;
	}
}
