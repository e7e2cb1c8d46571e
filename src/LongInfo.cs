/*
 * Announces each 100 m of distance. When the player's Distance passes mLong, the text shows that
 * milestone and mLong advances by 100. A 100-frame timeline follows. The text slides in during
 * frames 15–29, holds, and slides out from frame 75. The background darkens up to frame 15 and
 * clears from frame 80.
 */
using UnityEngine;

public class LongInfo : MonoBehaviour
{
	const float TEXT_SPEED = 5.5f;
	const int VIEW_LONG = 100;

	public tk2dSprite mBackFade;
	public TextMesh mText;

	private int mLong;
	private bool mViewFlg;
	private int mViewTime;
	private Vector3 mTextStartPos;
	public Player mPlayer;

	void Start()
	{
		mBackFade.color = new Color(0, 0, 0, 0);
		mLong = VIEW_LONG;
		mViewFlg = false;
		mTextStartPos = mText.transform.position;
	}

	void Update()
	{
		// This uses if rather than while, so a jump past several milestones announces one per
		// frame.
		if(mLong < mPlayer.Distance)
		{
			mViewFlg = true;
			mViewTime = 0;
			mText.transform.position = new Vector3(mTextStartPos.x, mText.transform.position.y,mText.transform.position.z);
			mBackFade.color = new Color(0, 0, 0, 0);
			mText.text = mLong + "m OVER";
			mLong += VIEW_LONG;
		}
		if(mViewFlg)
		{
			if(mViewTime >= 100)
			{
				mViewFlg = false;
			}
			else if(mViewTime >= 75)
			{
				mText.transform.Translate(TEXT_SPEED, 0, 0);
			}
			else if(mViewTime >= 30)
			{
			}
			else if(mViewTime >= 15)
			{
				mText.transform.Translate(TEXT_SPEED, 0, 0);
			}

			if(mViewTime <= 15)
			{
				mBackFade.color = new Color(0, 0, 0, mBackFade.color.a + 0.04f);
			}
			else if(mViewTime >= 80)
			{
				mBackFade.color = new Color(0, 0, 0, mBackFade.color.a - 0.08f);
			}

			mViewTime++;
		}
	}
}
