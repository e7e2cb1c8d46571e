/*
 * Plays the title intro in two stages. Each fixed step moves this object up from 100 units below
 * CharPosition, and once its parameter t passes 0.6 the LogObj logo drops from 100 units above
 * LogPosition. animeEnd turns true when the logo's t2 reaches 1. A nonzero StartTitle starts both
 * values at 1, so both objects appear in place at once.
 */
using UnityEngine;

public class TitleLog : MonoBehaviour
{

	const float myInterval = 0.0f;

	public GameObject LogPosition;
	public GameObject CharPosition;

	public GameObject LogObj;
	Bezier myBezier;
	Bezier myBezier2;

	float t;
	float t2;

	bool move_end;

	public bool animeEnd;

	bool TitleLogAnime;

	Vector3 mLogStartPos;


	void Start () {
		animeEnd = false;
		TitleLogAnime = false;
		mLogStartPos = new Vector3();

		if(PlayerPrefs.GetInt("StartTitle",0) != 0){
			t = 1.0f;
			t2 = 1.0f;
		}
	}

	void FixedUpdate()
	{
		if(!move_end){
			Vector3 LPos = CharPosition.transform.position;
			LPos.y -= 100.0f;
			
			myBezier = new Bezier(LPos,Vector3.down*100.0f,Vector3.up*100.0f,CharPosition.transform.position);
			
			Vector3 my_pos = myBezier.GetPointAtTime((t < 0.0f)?0.0f:t);
			transform.position=my_pos;
		}

		// The object slows from 0.015 to 0.008 per step after 0.85. It takes about 57 steps to
		// reach 0.85 and about 19 more to reach 1.
		float LAddPos = 0.015f;
		if(t>0.85f){
			LAddPos = 0.008f;
		}



		if(t<1.0f){
			t+=LAddPos;
		}
		else{
			t=1.0f;
		}


		//Title Logのアニメを始めるタイミング
		if(TitleLogAnime == false && t>0.6f){
			TitleLogAnime = true;
		}
		
		if(TitleLogAnime == true){

			if(!move_end){
				Vector3 LPos = LogPosition.transform.position;
				LPos.y += 100.0f;
				
				myBezier2 = new Bezier(LPos,Vector3.up*20.0f,Vector3.down*50.0f,LogPosition.transform.position);
				
				Vector3 my_pos = myBezier2.GetPointAtTime((t2 < 0.0f)?0.0f:t2);
				LogObj.transform.position=my_pos;
			}

			if(t2<1.0f){
				t2+=0.015f;
			}
			else{
				t2=1.0f;
				animeEnd = true;
			}
		}
	}

}
