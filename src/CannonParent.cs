/*
 * Standalone copy of the Cannon behaviour. It pulses the barrel and battery alpha while in use,
 * runs a reuse cooldown and a rotation-pause timer, and can shuttle between its spawn point and
 * one or two markers along curves. Subclasses can override the virtual Start and FixedUpdate and
 * set the protected barrel_rotate, while callers use CheckUse, SetReuseTime and SetStopRotateTime.
 */
using UnityEngine;


public class CannonParent : MonoBehaviour {

	public float speed = 0.01f;

	private const int STATE_POS1_GO    = 0;
	private const int STATE_POS1_RETURN= 1;

	private const int STATE_POS2_GO    = 2;
	private const int STATE_POS2_RETURN= 3;

	private int State=0;

	private const int STATE_ALPHA_START = 0;
	private const int STATE_ALPHA_END = 1;
	private int StateAlpha=0;

	public Color color;

	private Bezier myBezier;
	private float t=0;

	private Vector3 BasePosition;
	public GameObject MovePosition1;
	public GameObject MovePosition2;
	/// <summary>
	/// 0 means no movement. 1 repeats base and MovePosition1. Other values alternate the trips to
	/// MovePosition1 and MovePosition2, always returning to the base in between.
	/// </summary>
	public int MovePoint=0;

	private float ReuseTime = 0;
	protected float barrel_rotate;
	protected float stop_rotate_time;

	public bool UseFlg=false;


	public tk2dSprite barrel_sprite;
	public tk2dSprite battery_sprite;

	// Use this for initialization
	virtual public void Start(){
		BasePosition = this.gameObject.transform.position;
		if (barrel_sprite != null) {
			color = barrel_sprite.color;
		}



		if ((MovePosition1 == null) || (MovePosition2 == null)) {
			return;
		}
		// Without both markers no curve is built, and FixedUpdate returns before it would use one.
		myBezier = new Bezier (BasePosition, Vector3.zero, Vector3.zero, MovePosition1.transform.position);

	}
	
	// Update is called once per frame
	virtual public void FixedUpdate () {
		if ((barrel_sprite != null) && (battery_sprite != null)) {
			if (UseFlg) {
				// The alpha ping-pongs between 0.5 and 1 in steps of 0.03 while UseFlg is set, and
				// is forced back to 1 when it is cleared.
				switch(StateAlpha){
				case STATE_ALPHA_START:
					if(color.a<1.0f){
						color.a+=0.03f;
					}else{
						StateAlpha=STATE_ALPHA_END;
					}
					break;
				case STATE_ALPHA_END:
					if(color.a>0.5f){
						color.a-=0.03f;
					}else{
						StateAlpha=STATE_ALPHA_START;
					}
					break;
				}	
			} else {
				color.a = 1;
			}
			
			barrel_sprite.color = color;
			battery_sprite.color = color;
		}

		//リロードタイムを減らす
		if (ReuseTime > 0) {
			ReuseTime -= Time.deltaTime;
		} else {
			ReuseTime = 0;
		}
		//回転の停止時間カウント
		if (stop_rotate_time > 0) {
			stop_rotate_time -= Time.deltaTime;
		} else {
			stop_rotate_time = 0;
		}

		if ((MovePosition1 == null) || (MovePosition2 == null)) {
			return;
		}

		if (MovePoint == 0) {
			return;
		}

		//Bezier移動
		switch (State) {
		case STATE_POS1_GO:
			// t only advances while no pause is set. At speed 0.01 a leg ends after about 100
			// steps, and the next leg's curve is then rebuilt from the current marker positions.
			if (t < 1.0f) {
				if(stop_rotate_time<=0){
					t += speed;
				}
			} else {
				t = 0;
				State = STATE_POS1_RETURN;
				myBezier = new Bezier (MovePosition1.transform.position, Vector3.zero, Vector3.zero, BasePosition);
			}
			break;
		case STATE_POS1_RETURN:
			if (t < 1.0f) {
				if(stop_rotate_time<=0){
					t += speed;
				}
			} else {
				t = 0;
				if (MovePoint == 1) {
					State = STATE_POS1_GO;
					myBezier = new Bezier (BasePosition, Vector3.zero, Vector3.zero, MovePosition1.transform.position);
				} else {
					State = STATE_POS2_GO;
					myBezier = new Bezier (BasePosition, Vector3.zero, Vector3.zero, MovePosition2.transform.position);
				}
			}
			break;
		case STATE_POS2_GO:
			if (t < 1.0f) {
				if(stop_rotate_time<=0){
					t += speed;
				}
			} else {
				t = 0;
				State = STATE_POS2_RETURN;
				myBezier = new Bezier (MovePosition2.transform.position, Vector3.zero, Vector3.zero, BasePosition);
			}
			break;
		case STATE_POS2_RETURN:
			if (t < 1.0f) {
				if(stop_rotate_time<=0){
					t += speed;
				}
			} else {
				t = 0;
				State = STATE_POS1_GO;
				myBezier = new Bezier (BasePosition, Vector3.zero, Vector3.zero, MovePosition1.transform.position);
			}
			break;
		}
		Vector3 vec = myBezier.GetPointAtTime (t);
		this.transform.position = vec;
	}

	public bool CheckUse(){
		bool flg = false;
		if (ReuseTime <= 0) {
			flg = true;
		}
		return flg;
	}

	public void SetReuseTime(){
		ReuseTime = 0.8f;
	}

	public float GetBarrelRotate(){
		return barrel_rotate;
	}

	//回転を一時停止用のアクセサ
	public void SetStopRotateTime(float time){
		// A positive time stops t advancing here and also stops any barrel swing that a subclass
		// bases on this timer.
		stop_rotate_time = time;
	}
}
