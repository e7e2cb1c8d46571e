/*
 * Plays a particle effect parented under the scene object named "EffectParent", stops it after 30
 * fixed steps and destroys the object 70 steps later.
 */
using UnityEngine;

public class GetSterEffect : MonoBehaviour {

    const int STATE_START = 0;
    const int STATE_STOP = 1;

    public ParticleSystem Effect;

    int State = 0;
    int StateTime = 0;

    public GameObject EffectParent;

    void Start () {
        Effect = gameObject.GetComponent<ParticleSystem>();
        EffectParent = GameObject.Find("EffectParent");
        gameObject.transform.parent = EffectParent.transform;
    }
	
	void FixedUpdate () {

        if(State == STATE_START)
        {
            if(StateTime < 30)
            {
                StateTime++;
            }
            else
            {
                Effect.Stop();
                State = STATE_STOP;
            }
        }

        if(State == STATE_STOP)
        {
            // StateTime is not reset when the state switches, so this bound is cumulative: Stop
            // happens on step 31 and Destroy on step 101.
            if(StateTime < (30 + 70))
            {
                StateTime++;
            }
            else
            {
                Destroy(gameObject);
            }
        }

	}
}
