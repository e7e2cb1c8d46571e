using UnityEngine;

public class Magnet : MonoBehaviour {

	public tk2dSprite Sprite;
	// Use this for initialization
	void Start () {
		// In mode 3 the magnet uses the white sprite.
		if(Define.GAME_MODE==Define.DEFINE_WHITE_MODE){
			Sprite.spriteId = Sprite.GetSpriteIdByName("magnet_white");
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag=="Player"){
			ItemGetWord.SetItemGet(ItemGetWord.MAGNET,collider.gameObject);
			Destroy(this.gameObject);
		}
	}
}
