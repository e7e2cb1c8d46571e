/*
 * Counts down three seconds on a number sprite, switching to num_tex2, num_tex1 and num_tex0 as
 * the time passes 2, 1 and 0.
 */
using UnityEngine;

public class StartSignal : MonoBehaviour {

	public tk2dSprite num_text;
	public Player player;

	private float time= 3.0f;
	private int state = 3;

	private float Alpha=1.0f;
	private float Scale = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The time stops decreasing at 0, and each state check fires only once because state is
		// compared before the sprite is switched.
		if(time>0)time-=Time.deltaTime;
		if(time <= 2.0f&&state!=2){
			num_text.spriteId = num_text.GetSpriteIdByName("num_tex2");
			state = 2;
		}
		if(time <= 1.0f&&state!=1){
			num_text.spriteId = num_text.GetSpriteIdByName("num_tex1");
			state = 1;
		}
		if(time <= 0.0f&&state!=0){
			num_text.spriteId = num_text.GetSpriteIdByName("num_tex0");
			state=0;
			if(player.PlayerState==Player.STATE_START){
			}
		}

		// After the zero sprite appears, one step grows the object, lowers alpha by 0.05 and sets
		// state to -1. If Alpha is already below zero, both the sprite object and this object are
		// destroyed instead.
		if(state==0){
			if(Alpha>=0.0f){
				Alpha-=0.05f;
				Scale+=0.05f;
				this.gameObject.transform.localScale = new Vector3(Scale,Scale,1);
				num_text.color = new Color(num_text.color.r,num_text.color.g,num_text.color.b,Alpha);
				state=-1;
			}else{
				Destroy(num_text.gameObject);
				Destroy(this.gameObject);
			}
		}
	}
}
