/*
 * Drives the fever gauge. PlusPoint raises Point (0 to MaxPoint, 1) outside fever, and Update
 * animates the visible bar Point2 toward it. A star marker moves along the line from start_pos to
 * end_pos to match. When Point reaches 1, the fever button appears and pulses, and the bar
 * repeatedly refills and fades. While the player's fever flag is set, Point drains each frame and
 * the bar follows it; at zero the flag is cleared and the button is hidden.
 */
using UnityEngine;

public class FeverGauge : MonoBehaviour 
{
	public const float ONE_STAR_POINT = 0.005f;
	public const float BIG_STAR_POINT = 0.025f;
	private float MaxPoint = 1.0f;
	private const float PLUS_POINT = 0.005f;
	private const float FEVER_DOWN_POINT = 0.003f;
	public float Point;
	public GameObject start_pos;
	public GameObject end_pos;
	public GameObject star_pos;
	public tk2dClippedSprite mGaugeShadow;
	public tk2dClippedSprite mGauge;
	public tk2dSprite mFeverButton;
	public ParticleSystem mFeverBtEffect;
	public ParticleSystem mFeverBtEffect2;
	public Player mPlayer;
	public Pause pPause;
	public FeverMode pFeverMode;
	private float Point2;
	private bool BtAlphaFlg;
	private int MaxGaugeState;
	public PlayerFeverEffect mFeverEffect;
	public float mEndAlpha;


	void Start() 
	{
		MaxGaugeState = 0;
		BtAlphaFlg = false;
		mGaugeShadow.ClipRect = new Rect(0, 0, Point, 1);
		mGauge.ClipRect = new Rect(0, 0, Point, 1);
		
		// The marker's x is interpolated between the two end points. With ends at x 0 and 200 and
		// Point2 at 0.25, it sits at 50.
		float plusx = (end_pos.transform.position.x - start_pos.transform.position.x) * Point2;
		Vector3 pos = new Vector3(start_pos.transform.position.x + plusx, start_pos.transform.position.y, start_pos.transform.position.z);
		star_pos.transform.position = pos;

		mFeverButton.gameObject.SetActive(false);
	}

	void Update()
	{
		if(pPause.PauseFlg)
		{
			return;
		}

		if(mPlayer.GetFeverFlg())
		{
			OnClickFeverBt();

			// Character 0 drains at 0.0024 per frame instead of 0.003. A full gauge then lasts
			// about 417 frames rather than 334.
			float plus = 1f;
			if(PlayerPrefs.GetInt("Pref_SelectChar", 0) == 0)
			{
				plus = 0.8f;
			}
			Point -= FEVER_DOWN_POINT * plus;
			if(!mFeverBtEffect2.isPlaying)
			{
				mFeverBtEffect2.loop = true;
				mFeverBtEffect2.Play();
			}

			mGaugeShadow.ClipRect = new Rect(0, 0, Point, 1);
			mGauge.ClipRect = new Rect(0, 0, Point, 1);

			// Below 0.1, fever mode and its effect end, but the fever flag stays set until Point
			// drops below 0. Below 0.2, the player sprite blinks, faster as mEndAlpha grows.
			if(Point < 0.1f)
			{
				pFeverMode.SetFeverMode(false);
				mFeverEffect.FeverEffectEnd();
			}
			if(Point < 0.2f)
			{
				mPlayer.image_anime.color = new Color(1f, 1f, 1f, 0.5f + 0.5f * Mathf.Sin(mEndAlpha * 2 * Mathf.PI));
				mEndAlpha += 0.05f + (mEndAlpha / 70f);
			}
			if(Point < 0)
			{
				Point = 0 ;
				mPlayer.SetFeverFlg(false);
				mEndAlpha = 0;
				mFeverButton.gameObject.SetActive(false);
				mFeverButton.spriteId = mFeverButton.GetSpriteIdByName("fiver_push");
				mFeverBtEffect2.loop = false;
				mFeverBtEffect2.Simulate(0);
			}

			
			
			// During fever, the bar tracks Point directly instead of filling gradually.
			Point2 = Point;
			float plusx = (end_pos.transform.position.x - start_pos.transform.position.x) * Point2;
			Vector3 pos = new Vector3(start_pos.transform.position.x + plusx, start_pos.transform.position.y, start_pos.transform.position.z);
			star_pos.transform.position = pos;
		}
		else
		{
			// Outside fever, the bar only grows, by PLUS_POINT per frame, and is clamped to Point.
			// A full Point is animated by the block below instead.
			if(MaxPoint != Point)
			{
				if(Point2 < Point)
				{
					Point2 += PLUS_POINT;
					if(Point2 > Point)
					{
						Point2 = Point;
					}
					mGauge.ClipRect = new Rect(0, 0, Point2, 1);

					float plusx = (end_pos.transform.position.x - start_pos.transform.position.x) * Point2;
					Vector3 pos = new Vector3(start_pos.transform.position.x + plusx, start_pos.transform.position.y, start_pos.transform.position.z);
					star_pos.transform.position = pos;
				}
			}
		}

		// Exact equality works because PlusPoint clamps Point to exactly MaxPoint.
		if(Point == MaxPoint)
		{

			float addit = -0.015f;
			if(BtAlphaFlg)
			{
				addit *= -1f;
			}

			mFeverButton.gameObject.SetActive(true);

			// The looping effect and the refill-and-fade cycle run only while the player's
			// rigidbody is not fully frozen.
			if(mPlayer.rigidbody.constraints != RigidbodyConstraints.FreezeAll)
			{
				if(!mFeverBtEffect.isPlaying)
				{
					mFeverBtEffect.loop = true;
					mFeverBtEffect.Play();
				}
				// State 0 refills the bar by about 0.1 per frame. Once the bar is full and the
				// result screen is hidden, it plays a sound and moves to state 1. State 1 fades
				// the bar out, empties it and returns to state 0, so a full gauge keeps flashing.
				switch(MaxGaugeState)
				{
					case 0:
						
						Point2 += 0.099999994f;
						if(Point2 > Point)
						{
							Point2 = Point;
						}
						mGauge.ClipRect = new Rect(0, 0, Point2, 1);
						
						float plusx = (end_pos.transform.position.x - start_pos.transform.position.x) * Point2;
						Vector3 pos = new Vector3(start_pos.transform.position.x + plusx, start_pos.transform.position.y, start_pos.transform.position.z);
						star_pos.transform.position = pos;
						if(Point2 == Point && !mPlayer.result.gameObject.activeSelf)
						{
							MaxGaugeState = 1;
							SoundManager.instance.PlayOneShot(22);
						}
						break;

					case 1:
						
						mGauge.color = new Color(1f, 1f, 1f, mGauge.color.a - 0.03f);
						if(mGauge.color.a <= 0)
						{
							MaxGaugeState = 0;
							mGauge.ClipRect = new Rect(0, 0, 0, 1);
							Point2 = 0;
							mGauge.color = new Color(1f, 1f, 1f, 1f);
						}
						break;
				}
			}
			// Pulses the button's alpha, flipping the direction between 0.7 and 1.
			mFeverButton.color = new Color(1f, 1f, 1f, mFeverButton.color.a + addit);
			if(BtAlphaFlg)
			{
				if(mFeverButton.color.a >= 1)
				{
					BtAlphaFlg = false;
				}
			}
			else
			{
				if(mFeverButton.color.a <= 0.7f)
				{
					BtAlphaFlg = true;
				}
			}
		}
		else
		{
			if(mFeverButton.color.a != 1)
			{
				BtAlphaFlg = false;
				mFeverButton.color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}

	public float PlusPoint(float plus_point)
	{
		// No points are added while fever is active.
		if(mPlayer.GetFeverFlg())
		{
			return 0;
		}

		float bonus = 0;
		float plus = 1f;
		// Character 4 gains 20% more, so a big star's 0.025 adds 0.03.
		if(PlayerPrefs.GetInt("Pref_SelectChar", 0) == 4)
		{
			plus = 1.2f;
		}

		Point += (plus_point + bonus) * plus;

		if(Point >= MaxPoint)
		{
			Point = MaxPoint;
		}

		mGaugeShadow.ClipRect = new Rect(0, 0, Point, 1);

		return bonus * plus;
	}

	public void OnClickFeverBt()
	{
		// The full bar's fade-out stops for fever, so the bar shows whole.
		mGauge.color = new Color(1f, 1f, 1f, 1f);
		mFeverButton.color = new Color(1f, 1f, 1f, 1f);
		// Update calls this on every fever frame, so the button stays at full alpha. The button's
		// looping effect is stopped and rewound.
		mFeverBtEffect.loop = false;
		mFeverBtEffect.Simulate(0);
		mFeverButton.spriteId = mFeverButton.GetSpriteIdByName("fever_bt");
		mFeverButton.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
