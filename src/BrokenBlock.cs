/*
 * Fades a block out over its Life and then deactivates it. A player collision switches it to fast
 * decay and starts its smoke, and the smoke's alpha tracks the block's.
 */
using UnityEngine;

//----------------------------------------------------------------
//// 壊れるオブジェクト処理
//// 接触してから一定時間で消滅する。
//----------------------------------------------------------------
public class BrokenBlock : MonoBehaviour {

	private float Life=10.0f;
	private bool DeleteFlg = false;
	public float LifeSpeed;

	public BrokenSmoke smoke;
	public tk2dSprite sprite;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//寿命を管理
		Life-=LifeSpeed;
		//プレイヤが乗ると消えだす
		if(DeleteFlg){
			// This is the decay rate once the block is touched: Life 10 falls 0.3 per step and
			// reaches 0 after 34 steps. The smoke start call repeats on every one of those steps.
			LifeSpeed=0.3f;
			smoke.StartParticle (true);
		}
		//モードでも背景色が異なるので色のみ変更
		if(!Define.DEFINE_WHITE_MODE_FLG){
			sprite.color = new Color(1.0f,1.0f,1.0f,Life/10.0f);
			smoke.ParticleAlpha (Life / 10.0f);
		}else{
			sprite.color = new Color(0.0f,0.0f,0.0f,Life/10.0f);
			smoke.ParticleAlpha (Life / 10.0f);
		}
		if(Life<=0.0f){
			this.gameObject.SetActive(false);
		}
	}

	void Update(){

	}

	void OnCollisionEnter(Collision collision){
		//プレイヤが接触したら全体を屑にして削除させる
		if(collision.gameObject.tag=="Player"){
			smoke.ParticleSize(sprite.scale.x,sprite.scale.y);
			DeleteFlg = true;
		}
	}
}
