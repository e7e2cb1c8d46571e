/*
 * Death animation that shows the selected character's dead sprite, launches it upward with a
 * one-off velocity change, and swells and then shrinks its scale.
 */
using UnityEngine;

public class DeadAnime : MonoBehaviour {

	private Rigidbody rigidbody;
	tk2dSprite mSprite;

	float TimeCount;
	// Use this for initialization
	void Start () {
		mSprite=this.gameObject.GetComponent<tk2dSprite> ();

		TimeCount = 0.0f;
		// The saved character index picks the colour prefix, so index 1 gives "blue_dead".
		string[] names={"red","blue","green","yellow","pink"};
		mSprite.spriteId = mSprite.GetSpriteIdByName (names [PlayerPrefs.GetInt ("Pref_SelectChar", 0)]+"_dead");

		rigidbody = this.gameObject.GetComponent<Rigidbody>();
		rigidbody.AddForce (Vector3.up * 70, ForceMode.VelocityChange);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// The scale grows 0.02 per step for the first 0.9 s and then shrinks 0.01 per step on x
		// and y.
		if(TimeCount>0.9f){
			Vector3 scale = mSprite.gameObject.transform.localScale;
			mSprite.gameObject.transform.localScale = new Vector3(scale.x-0.01f,scale.y-0.01f,scale.z);
		}else{
			Vector3 scale = mSprite.gameObject.transform.localScale;
			mSprite.gameObject.transform.localScale = new Vector3(scale.x+0.02f,scale.y+0.02f,scale.z);
		}
		TimeCount+=Time.deltaTime;
	}
}
