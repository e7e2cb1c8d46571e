/*
 * Star pickup that follows the player's magnet area along a curve while inside it, and that spawns
 * a particle effect and removes itself when it touches the player. Leaving the area ends the pull.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	public GetSterEffect get_star_effect;
	public MoveStarParticle move_star_particle;
	private GameObject player_magnet_area;

	private bool MagnetFlg=false;
	private Bezier myBezier;
	private float t=0;
	public tk2dSprite Sprite;
	// Use this for initialization
	void Start () {
		if(Define.GAME_MODE==Define.DEFINE_WHITE_MODE){
			Sprite.spriteId = Sprite.GetSpriteIdByName("star_white");
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(MagnetFlg){
			myBezier.p3 = player_magnet_area.transform.position;
			// The end point is refreshed before sampling. t steps 0.02, so after 50 steps it is
			// clamped at 1 and the star tracks the area directly.
			Vector3 vec = myBezier.GetPointAtTime(t);
			this.transform.position = vec;
			t+=0.02f;
			if(t>=1.0f){
				t=1.0f;
			}
		}
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag=="Player"){
			Instantiate( move_star_particle,this.gameObject.transform.position,move_star_particle.transform.rotation);
			Destroy(this.gameObject);
		}
		if(collider.gameObject.tag=="PlayerMagnetArea"&&MagnetFlg==false){
			MagnetFlg = true;
			player_magnet_area = collider.gameObject;
			t=0;
			// The pull starts only if one isn't already running. The curve is rebuilt from the
			// star's current position with t back at 0.
			myBezier = new Bezier(this.gameObject.transform.position,Vector2.zero,Vector2.zero,player_magnet_area.transform.position);
		}
	}
	void OnTriggerExit(Collider collider){
		if(collider.gameObject.tag=="PlayerMagnetArea"){
			MagnetFlg=false;
		}
	}
}
