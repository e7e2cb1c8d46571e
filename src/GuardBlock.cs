/*
 * Shows a guard sprite that widens and fades. Pop(true) restores full Life and shows the object.
 * Pop(false) sets a drain of 0.1 per step, so alpha (Life/10) falls from 1 to 0 in 100 steps, and
 * then the object hides itself.
 */
using UnityEngine;

public class GuardBlock : MonoBehaviour 
{
	public tk2dSprite sprite;
	private bool DeleteFlg;
	public float LifeSpeed;
	private float Life = 10;


	void Start()
	{
		Pop(false);
		gameObject.SetActive(false);

		sprite.spriteId = sprite.GetSpriteIdByName("stick_base_" + PlayerPrefs.GetInt("Pref_SelectChar", 0));
	}

	void FixedUpdate()
	{

		
		Life -= LifeSpeed;
		Vector3 scale = sprite.transform.localScale;
		
		// Width grows by 1.3 per step until it passes 24, and is reset to 1 when the block hides.
		if(scale.x <= 24)
		{
			scale.x += 1.3f;
			sprite.transform.localScale = scale;
		}
		
		if(DeleteFlg)
		{
			LifeSpeed = 0.1f;
		}

		// In white mode the sprite is drawn black instead of white.
		if(!Define.DEFINE_WHITE_MODE_FLG)
		{
			sprite.color = new Color(1, 1, 1, (Life / 10f));
		}
		else
		{
			sprite.color = new Color(0, 0, 0, (Life / 10f));
		}
		
		if(Life <= 0)
		{
			scale.x = 1;
			sprite.transform.localScale = scale;
			gameObject.SetActive(false);
		}
	}

	public void Pop(bool flg)
	{
		if(flg)
		{
			DeleteFlg = false;
			Life = 10;
			LifeSpeed = 0;
			gameObject.SetActive(true);
		}
		else
		{
			DeleteFlg = true;
		}
	}
}
