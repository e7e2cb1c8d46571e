/*
 * Slides an object sideways onto HomePosition along a curve after a delay of myInterval, advancing
 * t by 0.015 each fixed step. A nonzero StartTitle preference makes it skip straight to the end.
 */
using UnityEngine;

public class TitleBallon : MonoBehaviour
{

	public enum VEC{
		LEFT,
		RIGHT,
	};

	public VEC vect;

	public GameObject HomePosition;

	Bezier myBezier;


	float t;

	public float myInterval;

	bool move_end;

	void Start () {
		if(PlayerPrefs.GetInt("StartTitle",0)!=0){
			// Starting past the end places the object at HomePosition on the first step and ends
			// the motion.
			t = 1+myInterval;
		}
	}

	void FixedUpdate () {

		if(!move_end){
			Vector3 LPos = HomePosition.transform.position;

			if(vect == VEC.LEFT){
				LPos.x += 150.0f;
				myBezier = new Bezier(LPos,Vector3.down,Vector3.up,HomePosition.transform.position);
			}
			else{
				LPos.x -= 150.0f;
				myBezier = new Bezier(LPos,Vector3.up*10.0f,Vector3.down*40.0f,HomePosition.transform.position);
			}

			// Until t passes myInterval the curve is sampled at 0, and after that at t minus
			// myInterval; with myInterval 0.3 the move ends after about 87 steps.
			Vector3 my_pos = myBezier.GetPointAtTime((t < myInterval) ? 0.0f:t-myInterval);
			transform.position = my_pos;
		}


		if(t<1.0f+myInterval){
			t+=0.015f;
		}
		else{
			t=1+myInterval;
			move_end = true;
		}
	}
}
