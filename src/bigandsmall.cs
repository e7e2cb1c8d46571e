/*
 * Pulses this tk2dSprite's alpha in FixedUpdate between 0.5 and 1 at 0.008 per step, forcing RGB
 * to white; fading from 1 to below 0.5 takes 63 steps, and it fades out first.
 */
using UnityEngine;

public class bigandsmall : MonoBehaviour
{
	private bool scaleflg;
	private float scalespeed = 0.008f;
	private tk2dSprite _sprite;

	// Use this for initialization
	void Start()
	{
		scaleflg = false;
		_sprite = transform.GetComponent<tk2dSprite>();
	}

	// Update is called once per frame
	void FixedUpdate()
	{
		if(scaleflg)
		{
			_sprite.color = new Color(1,1,1,_sprite.color.a + scalespeed);
			
			if(_sprite.color.a >= 1)
			{
				scaleflg = false;
			}
		}else{
			_sprite.color = new Color(1,1,1,_sprite.color.a - scalespeed);
			
			if(_sprite.color.a < 0.5f)
			{
				scaleflg = true;
			}
		}
	}
}
