/*
 * Shows a fever flash and particles for each character. Start picks the sprite and particle tint
 * from the saved character index and hides the object. FeverEffectStart shows it at zero width and
 * alpha and restarts both particle systems looping. Update grows it each frame until
 * FeverEffectEnd switches it to a slower fade, which deactivates the object at zero alpha.
 */
using UnityEngine;

public class PlayerFeverEffect : MonoBehaviour
{
	bool EffectFlg;
	tk2dSprite mSprite; 
	public ParticleSystem[] mParticle; 

	public float SCALE_STARTSPEED = 0.1f; 
	public float SCALE_ENDSPEED= 0.02f; 

	void Start ()
	{
		int Value = PlayerPrefs.GetInt("Pref_SelectChar",0);
		mSprite = transform.GetComponent<tk2dSprite>();

		mSprite.spriteId = mSprite.GetSpriteIdByName("FeverEffect_"+Value);

		EffectFlg = false;

		// Indexed by the character index, so only indices 0 to 4 are valid.
		Color[] ColorType = new Color[]{
			new Color(255/255f,65/255f,65/255f,200/255f),
			new Color(0/255f,100/255f,255/255f,200/255f),
			new Color(130/255f,255/255f,0,200/255f),
			new Color(255/255f,255/255f,70/255f,200/255f),
			new Color(255/255f,160/255f,255/255f,200/255f),
		};

		mParticle[0].startColor = ColorType[Value];
		mParticle[1].startColor = ColorType[Value];

		this.gameObject.SetActive(false);
	}

	void Update () 
	{
		if(EffectFlg)
		{
			// A、Bに近づく（スケールを大きくする）
			if( transform.localScale.x < 1.0f ) 
			{
				// Width and alpha grow by 0.1 per frame, reaching full after about 10 frames.
				transform.localScale = new Vector3( transform.localScale.x + SCALE_STARTSPEED, 1, 1);
			}

			if(mSprite.color.a < 1.0f)
			{
				mSprite.color = new Color(1, 1, 1,mSprite.color.a + SCALE_STARTSPEED);
			}
		}
		else
		{
			// B、Aに近づく（スケールを小さくする）
			if( transform.localScale.x > 0.0f ) 
			{
				// Shrinks by 0.02 per frame, about 50 frames from full.
				transform.localScale = new Vector3( transform.localScale.x - SCALE_ENDSPEED, 1, 1);
			}

			if(mSprite.color.a >0f)
			{
				mSprite.color = new Color(1,1,1,mSprite.color.a - SCALE_ENDSPEED);
			}else{
				this.gameObject.SetActive(false);
			}
		}
	}

	// A地点～B地点　スライドショー　スタート
	public void FeverEffectStart()
	{
		this.gameObject.SetActive(true);
		// 初　スケールを１にして、透明度を０にする
		transform.localScale = new Vector3(0, 1, 1);
		mSprite.color = new Color(1,1,1,0);

		EffectFlg = true;
		mParticle[0].loop = true;
		mParticle[1].loop = true;

		mParticle[0].Simulate(0);
		mParticle[1].Simulate(0);

		mParticle[0].Play();
		mParticle[1].Play();
	}

	public void FeverEffectEnd()
	{
		EffectFlg = false;
		mParticle[0].loop = false;
		mParticle[1].loop = false;
	}
}
