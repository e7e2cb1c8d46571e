/*
 * Lets callers resize, fade and toggle the particle system it caches from its own object in Start.
 */
using UnityEngine;

public class BrokenSmoke : MonoBehaviour {

    ParticleSystem particle;

	void Start () {
        particle = gameObject.GetComponent<ParticleSystem>();
	}
	
	void Update () {
	
	}

    public void ParticleSize(float x , float y)
    {
        // Scale on X and Z is input*300-2, so 0.01 gives 1.
        x = (x * 100f * 3f) - 2f; 
        y = (y * 100f *3f) - 2f ;
        transform.localScale = new Vector3(x , 1f , y);
    }

    public void ParticleAlpha(float a)
    {
        // Above 0.472 the color is left unchanged; otherwise alpha becomes a-0.05, e.g. 0.3 gives
        // 0.25.
        if(a<=0.472f)particle.startColor = new Color(1f, 1f, 1f, a-0.05f);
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
