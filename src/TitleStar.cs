/*
 * Moves an object onto HomePosition along a curve that starts 100 units to its left for LEFT or
 * its right for RIGHT, after waiting myInterval. t advances 0.015 per fixed step, and a nonzero
 * StartTitle starts it at the end.
 */
using UnityEngine;

public class TitleStar : MonoBehaviour {

	public enum VEC{
		LEFT,
		RIGHT,
	};
	
	public VEC vect;

	public GameObject HomePosition;

	Bezier myBezier;
	
	
	float t;

	bool move_end;

	public float myInterval = 0.2f;

	void Start () {
		if(PlayerPrefs.GetInt("StartTitle",0) != 0){
			t = 1+myInterval;
		}
	}

	void FixedUpdate () {

		if(!move_end){
			Vector3 LPos = HomePosition.transform.position;

			if(vect == VEC.LEFT){
				LPos.x -= 100.0f;
			}
			else{
				LPos.x += 100.0f;
			}
			
			myBezier = new Bezier(LPos,Vector3.down*10.0f,Vector3.up*40.0f,HomePosition.transform.position);
			
			Vector3 my_pos = myBezier.GetPointAtTime((t < myInterval) ? 0.0f:t-myInterval);
			transform.position = my_pos;
		}

		if(t<1.0f+myInterval){
			t+=0.015f;
		}
		else{
			t=1.0f+myInterval;
			move_end = true;
		}
	}
}
