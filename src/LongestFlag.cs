/*
 * Places the flag at the best saved height, PlayerPrefs "LongestRecord" (default -100), in every
 * mode except easy and EX, which hide it.
 */
using UnityEngine;

public class LongestFlag : MonoBehaviour {

	public tk2dSprite sprite;

	// Use this for initialization
	void Start ()
	{
		// 2リプレイでは旗最高記録入らない
		if (Define.GAME_MODE == Define.DEFINE_NORMAL_MODE)
		{
			this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, PlayerPrefs.GetFloat("LongestRecord", -100.0f), this.gameObject.transform.position.z);
		}
		else if (Define.GAME_MODE == Define.DEFINE_EASY_MODE)
		{
			this.gameObject.SetActive(false);
		}
		else if(Define.GAME_MODE == Define.DEFINE_EX_MODE)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			// Any mode other than normal, easy and EX also uses the stored record.
			this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, PlayerPrefs.GetFloat("LongestRecord", -100.0f), this.gameObject.transform.position.z);
		}

		// This runs in every mode, even after the object is hidden, and the sprite name uses the
		// selected character index.
		sprite.spriteId = sprite.GetSpriteIdByName("stick_base_" + PlayerPrefs.GetInt("Pref_SelectChar",0));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
