/*
 * Shows a house ad for one of the app pages listed in ad_url, on roughly one in three Pop(true)
 * calls. ad_name and ad_url are parallel arrays: the index in ad_kind picks both the sprite and
 * the store URL that a click opens.
 */
using UnityEngine;

public class HouseAd : MonoBehaviour
{
	const float CHANGE_TIME = 5f;
	private tk2dSprite sprite;
	string[] ad_name = {"house_ad_cannon", "house_ad_dash", "house_ad_fanmagi",
		};
	string[] ad_url = {"market://details?id=jp.co.dravito.lormerio.chalk_cannon",
							"market://details?id=jp.co.dravito.lormerio.chalk_dash",
							"market://details?id=jp.co.dravito.lormerio.fantasyofthemagic_official",
		};
	int ad_kind;
	float change_time;
	bool pop_flg;
	// Use this for initialization
	void Start ()
	{
		sprite = gameObject.GetComponent<tk2dSprite>();
		
		pop_flg = false;
		Pop (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void ChangeAdRandom ()
	{
		while(true){
			// ad_kind is set to -1 before this runs from Pop, so the first pick is always
			// accepted.
			int kind = Random.Range(0, ad_name.Length);
			if(ad_kind != kind){
				ad_kind = kind;
				break;
			}
		}
		sprite.spriteId = sprite.GetSpriteIdByName(ad_name[ad_kind]);
	}
	
	public void Pop (bool flg)
	{
		// 3分の1の確率で出てくる
		if(flg && Random.Range(0, 3) != 0){
			flg = false;
		}
		
		pop_flg = flg;
		if(flg){
			ad_kind = -1;
			ChangeAdRandom();
			change_time = 0f;
		}else{
			gameObject.SetActive(false);
		}
	}
	
	void ClickAd ()
	{
		if(pop_flg){
			// Uses the same index as the sprite on screen, then hides the ad.
			Application.OpenURL(ad_url[ad_kind]);
			Pop (false);
		}
	}
	
	void ClickBatu ()
	{
		Pop (false);
	}
}
