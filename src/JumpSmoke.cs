/*
 * Plays a particle burst from StartParticle(true) and stops it on its own after 0.1 seconds,
 * counted in fixed steps.
 */
using UnityEngine;

public class JumpSmoke : MonoBehaviour {

    ParticleSystem particle;

    float lifetime=0.1f;
    bool jflg = false;

	void Start () {
        particle = gameObject.GetComponent<ParticleSystem>();
	}
	
	void FixedUpdate () {
        if(jflg){
            lifetime -= Time.deltaTime;
            if(lifetime <= 0)
            {
                jflg = false;
                StartParticle(false);
            }
        }
	}

    public void StartParticle(bool flg)
    {
        if(flg){
            // A call while the burst is already playing neither restarts it nor resets the 0.1
            // second countdown.
            if(!particle.isPlaying) {
                lifetime = 0.1f;
                jflg = true;
                particle.Play();
            }
        } else {
            if(!particle.isStopped)particle.Stop();
        }
    }
}
