/*
 * Each frame, casts a ray from the game camera through every particle of the legacy emitter, up to
 * 1000 units. When the collider hit is tagged PCTag, the player takes Demage and that particle is
 * removed by setting its energy to zero. A hit therefore means the player is on the camera's line
 * through the particle, not that the two touch.
 */
using UnityEngine;

public class ParticleCollider : MonoBehaviour {
    Transform _thisTransform;
    Particle[] particle;
    RaycastHit hit;
    public int Demage = 5;
	void Start () {
        _thisTransform = transform;
	}

    void Update()
    {
        rayTest();
    }
    void rayTest()
    {
        particle = _thisTransform.particleEmitter.particles;
        for (int i = 0; i < particle.Length; i++)
        {
            if(Physics.Raycast(UIManager.UIManagerScript.gameCameraTrans.position, particle[i].position - UIManager.UIManagerScript.gameCameraTrans.position, out hit, 1000))
            {
                if (hit.collider.tag == "PCTag")
                {
                        PCManager.PCManagerScript.PCApplyDamage(Demage);
                        particle[i].energy = 0;
                        _thisTransform.particleEmitter.particles = particle;
                }
            }
        }
    }
}
