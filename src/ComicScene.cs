/*
 * Plays an intro sequence. At start, the delays of the TitleMoveAnim objects are chained so that
 * the objects animate one after another. After END_TIME seconds, or when ComicEnd is called,
 * FixedUpdate runs a two-step state machine in EndState. The white cover fade[1] fades in, the
 * animated objects are hidden, and the cover fades out again. Control then passes to the music,
 * the player and the shooter. mTime counts elapsed seconds from the first fixed step.
 */
using UnityEngine;

public class ComicScene : MonoBehaviour
{
	public TitleMoveAnim[] mAnimationObj;
	public tk2dSprite[] fade;
	public Player pPlayer;

	public float END_TIME = 30;
	public float FADE_SPEED = 0.05f;
	
	private float mTime;
	private bool page1close = false;
	private bool EndFlg;
	public StartShooterOpen shooter;
	private int EndState = 0;
	private float DelayCnt;

	void Start()
	{
		StartAnime();
		page1close = false;
		EndState = 0;
	}


	void FixedUpdate()
	{
		if(EndFlg)
		{
			switch(EndState)
			{
				case 0:
					// Alpha rises by FADE_SPEED each fixed step, so at 0.05 a cover starting at 0
					// is opaque after 20 steps.
					fade[1].color = new Color(1, 1, 1, fade[1].color.a + FADE_SPEED);
					if(fade[1].color.a >= 1)
					{
						for(int i = 0; i < mAnimationObj.Length; i++)
						{
							mAnimationObj[i].gameObject.SetActive(false);
						
						fade[0].gameObject.SetActive (false);
						}
						EndState = 1;
					}
					break;
				case 1:
					fade[1].color = new Color(1, 1, 1, fade[1].color.a - FADE_SPEED);
					if(fade[1].color.a <= 0)
					{
						// Once the cover is clear, this starts the music, the player and the
						// shooter. It also deactivates this object, which stops any further
						// FixedUpdate calls.
						SoundManager.instance.PlayBGM(1);
						pPlayer.PlayerStart();
						this.gameObject.SetActive(false);
						shooter.StartOpen();
					}
					break;
			}
		}
		else
		{
			if (mTime >= END_TIME)
			{
				EndFlg = true;
			}
		}
		mTime += Time.deltaTime;
	}

	public void StartAnime()
	{
		for(int i = 0; i < mAnimationObj.Length; i++)
		{
			bool delayed = false;
			if(mAnimationObj[i].MoveFlg)
			{
				// DelayCnt is a running total, so each object's start delay becomes the sum of its
				// own delay and every earlier one. For example, delays 1, 2 and 0.5 become 1, 3
				// and 3.5.
				DelayCnt += mAnimationObj[i].moveSetting.delay;
				delayed = true;
				mAnimationObj[i].moveSetting.delay = DelayCnt;
			}
			
			if(mAnimationObj[i].ColorFlg)
			{
				// Only the first enabled setting on an object adds to the running total. The color
				// and scale settings after it reuse that same start time.
				if(!delayed)
				{
					DelayCnt += mAnimationObj[i].colorSetting.delay;
					delayed = true;
				}
				mAnimationObj[i].colorSetting.delay = DelayCnt;
			}
			
			if(mAnimationObj[i].ScaleFlg)
			{
				if(!delayed)
				{
					DelayCnt += mAnimationObj[i].scaleSetting.delay;
					delayed = true;
				}
				mAnimationObj[i].scaleSetting.delay = DelayCnt;
			}
			
			mAnimationObj[i].StartAnime();
		}
	}

	public void ComicEnd()
	{
		EndFlg = true;
	}
}
