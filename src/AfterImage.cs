using UnityEngine;

public class AfterImage : MonoBehaviour {

	tk2dSprite mSprite;
	private const float FADE_ALPHA = 0.05f;
	// Use this for initialization
	void Start () {
		mSprite = GetComponent<tk2dSprite>();
		// Starts at alpha 0.7 and loses 0.05 per fixed step, so it is destroyed after 14 steps.
		mSprite.color = new Color(1,1,1,0.7f);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		mSprite.color = new Color(1,1,1,mSprite.color.a-FADE_ALPHA);
		if(mSprite.color.a<=0){
			Destroy(this.gameObject);
		}
	}
}
