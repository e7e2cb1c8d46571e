/*
 * Moves the object along a curve toward the scene object named "StarPosition", re-aiming the end
 * point every fixed step. It then stops its particles and destroys itself 1.5 seconds later.
 */
using UnityEngine;

public class MoveStarParticle : MonoBehaviour {

	Bezier myBezier;
	float 	t = 0.0f;

    GameObject StarPosition;

    public ParticleSystem particle;

    float life_time = 1.5f;

	void Start () {

        StarPosition = GameObject.Find("StarPosition");
        gameObject.transform.parent = StarPosition.transform;

		myBezier = new Bezier(
								gameObject.transform.position,
                                (Random.insideUnitCircle * 10),
								(Random.insideUnitCircle * 30),
                                StarPosition.transform.position);
	}
	
	void FixedUpdate () {
        myBezier.p3 = StarPosition.transform.position;
		Vector3 pointXZY = myBezier.GetPointAtTime(t);
        transform.position = pointXZY;
		// Adding 0.02 per fixed step reaches the end in about 50 steps, and t is then clamped at
		// 1.
		t+=0.02f;
        if(t >= 1.0f){
            t = 1.0f;
            if(life_time > 0){
                if(!particle.isStopped){
                  particle.Stop();
                }
                life_time-=Time.deltaTime;
            }else{
                Destroy(gameObject);
            }
        }
	}
}
