using UnityEngine;

/// <summary>
/// Extends Cannon by swinging the barrel back and forth between MiniRotate and MaxRotate,
/// RotateSpeed degrees per step. The swing holds still while the base class's stop timer is
/// running.
/// </summary>
public class CannonBig : Cannon {

	public float RotateSpeed=1.0f;
	public float MaxRotate;
	public float MiniRotate;
	private bool rotate_flg = true;

	public ParticleSystem particle;

	// Use this for initialization
	public override void Start () {
		base.Start ();
		// Unlike the base Start, this needs barrel_sprite to be assigned, because the starting
		// angle is read from its local z rotation.
		barrel_rotate = barrel_sprite.gameObject.transform.localEulerAngles.z;
	}
	
	// Update is called once per frame
	public override void FixedUpdate () {
		base.FixedUpdate ();
		//回転処理
		if (stop_rotate_time == 0) {
			// Example: starting at 0 with MaxRotate 30 and speed 1, the barrel climbs for 30 steps
			// before it turns back.
			if (rotate_flg) {
				if (barrel_rotate < MaxRotate) {
					barrel_rotate += RotateSpeed;	
				} else {
					rotate_flg = false;
				}
			} else {
				if (barrel_rotate > MiniRotate) {
					barrel_rotate -= RotateSpeed;	
				} else {
					rotate_flg = true;
				}
			}
		}
		barrel_sprite.gameObject.transform.localEulerAngles = new Vector3(0,0,barrel_rotate);
	}
}
