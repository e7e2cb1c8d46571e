/*
 * Starts or stops the particle system cached from its own object; the state checks skip Play while
 * it plays and Stop while it is stopped.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {

    private ParticleSystem particle;

	void Start () {
        particle = gameObject.GetComponent<ParticleSystem>();
	}
	
	void Update () {
	}

    public void StartParticle(bool flg)
    {
        if(flg){
            if(!particle.isPlaying)particle.Play();
        }else{
            if(!particle.isStopped)particle.Stop();
        }
    }
}
