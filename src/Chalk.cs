using UnityEngine;

public class Chalk : MonoBehaviour {

	public tk2dSprite Sprite;
	// Use this for initialization
	void Start () {
		if(Define.GAME_MODE==Define.DEFINE_WHITE_MODE){
			Sprite.spriteId = Sprite.GetSpriteIdByName("chalk_white");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag=="Player"){
			ItemGetWord.SetItemGet(ItemGetWord.GAUGEUP,collider.gameObject);
			Destroy(this.gameObject);
		}
	}
}
