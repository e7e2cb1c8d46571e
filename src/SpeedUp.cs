using UnityEngine;

public class SpeedUp : MonoBehaviour {

	public tk2dSprite Sprite;
	// Use this for initialization
	void Start () {
		if(Define.GAME_MODE==Define.DEFINE_WHITE_MODE){
			Sprite.spriteId = Sprite.GetSpriteIdByName("speed_up_white");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}


	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag=="Player"){
			ItemGetWord.SetItemGet(ItemGetWord.SPEEDUP,collider.gameObject);
			Destroy(this.gameObject);
		}
	}
}
