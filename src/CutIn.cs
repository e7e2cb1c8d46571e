/*
 * Shows the special-move cut-in for the selected character. StartCutIn resets the portrait, frame
 * and dark overlay. FixedUpdate then steps mViewTime through a fixed timeline of slides, particle
 * bursts and a pose swap. From step 240 it turns fever mode on, and at step 290 it sets the
 * player's fever flag and stops. The Pref_SelectChar index picks sprite names, the frame sprite
 * and particle colors, and nothing runs while paused.
 */
using UnityEngine;

public class CutIn : MonoBehaviour
{
	const float CUTIN_SPEED = 4.5f;
	const float CUTIN_SLOW = 0.05f;
	public tk2dSprite mBackFade;
	public tk2dSprite mCutIn;
	private bool mViewFlg;
	private int mViewTime;
	private Vector3 mCutInStartPos;
	public Player mPlayer;
	public Pause pPause;
	public FeverMode pFeverMode;
	public tk2dSprite mBackFrame;
	public ParticleSystem[] mBackEffect;
	public GameObject mTransEffectPref;

	void Start()
	{
		mBackFade.color = new Color(0, 0, 0, 0);
		mViewFlg = false;
		mCutInStartPos = mCutIn.transform.position;
		
		// The index is used on five-entry tables, so it must lie in 0..4.
		int sele_num = PlayerPrefs.GetInt("Pref_SelectChar");
		string[] names = new string[]{"Red", "Blue", "Green", "Yellow", "Pink"};

		mCutIn.spriteId = mCutIn.GetSpriteIdByName("Stand_" + names[sele_num] + "_0");
		mBackFrame.spriteId = mBackFrame.GetSpriteIdByName("stick_base_" + sele_num);

		Color[] col = new Color[]{
			new Color(1, 65/255f, 65/255f, 200/255f), new Color(0, 100/255f, 1, 200/255f), new Color(130/255f, 1, 0, 200/255f), new Color(1, 1, 70/255f, 200/255f), new Color(1, 160/255f, 1, 1),};
		mBackEffect[0].startColor = col[sele_num];
		mBackEffect[1].startColor = col[sele_num];
		mBackEffect[2].startColor = col[sele_num];
	}




	void FixedUpdate()
	{
		if(pPause.PauseFlg)
		{
			return;
		}
		if(mViewFlg)
		{
			// Branches run from the latest threshold down, so each step lands in the highest one
			// it has reached. Steps 20–37 slide the portrait in, step 42 alone spawns the
			// transition effect, 116–179 swap to the second pose, and 220–289 slide it out.
			if(mViewTime >= 290)
			{
				mViewFlg = false;
				mPlayer.SetFeverFlg(true);
			}
			else if(mViewTime >= 220)
			{
				mCutIn.transform.Translate(CUTIN_SPEED, 0, 0);
			}
			else if(mViewTime >= 180)
			{
			}
			else if(mViewTime >= 116)
			{
				if(!mBackEffect[1].isPlaying)
				{
					mBackEffect[1].Play();
				}
				if(!mBackEffect[2].isPlaying)
				{
					mBackEffect[2].Play();
				}
				int sele_num = PlayerPrefs.GetInt("Pref_SelectChar");
				string[] names = new string[]{"Red", "Blue", "Green", "Yellow", "Pink"};
				mCutIn.spriteId = mCutIn.GetSpriteIdByName("Stand_" + names[sele_num] + "_1");
			}
			else if(mViewTime >= 43)
			{
			}
			else if(mViewTime >= 42)
			{
				Instantiate(mTransEffectPref, mCutIn.gameObject.transform.position, Quaternion.identity);
			}
			else if(mViewTime >= 38)
			{
			}
			else if(mViewTime >= 20)
			{
				// The sound plays only on the first slide-in step.
				if(mViewTime == 20)
				{
					SoundManager.instance.PlayOneShot(21);
				}
				mCutIn.transform.Translate(CUTIN_SPEED, 0, 0);

				if(!mBackEffect[0].isPlaying)
				{
					mBackEffect[0].Play();
				}
			}
			
			if(mViewTime <= 15)
			{
				// Steps 0–15 are 16 steps of +0.04, leaving the overlay at alpha 0.64. From step
				// 240 it loses 0.08 per step, so it clears in about 8 steps.
				mBackFade.color = new Color(0, 0, 0, mBackFade.color.a + 0.04f);
			}
			else if(mViewTime >= 240)
			{
				// This is called on every step from 240. SetFeverMode returns early when the mode
				// is already on.
				pFeverMode.SetFeverMode(true);
				mBackFade.color = new Color(0, 0, 0, mBackFade.color.a - 0.08f);
			}


			float addit = 0.08f;

			// From step 21 to 209, the frame grows vertically and fades in by 0.08 per step,
			// reaching full after about 13 steps. From step 210 it fades back out.
			if(mViewTime > 20)
			{
				if(mViewTime < 210)
				{
					if(mBackFrame.transform.localScale.y < 1)
					{
						mBackFrame.transform.localScale = new Vector3(1f, mBackFrame.transform.localScale.y + addit, 1);
					}
					if(mBackFrame.color.a < 1)
					{
						mBackFrame.color = new Color(1f, 1f, 1f, mBackFrame.color.a + addit);
					}
				}
				else
				{
					if(mBackFrame.color.a > 0)
					{
						mBackFrame.color = new Color(1f, 1f, 1f, mBackFrame.color.a - addit);
					}
				}
			}

			mViewTime++;
		}
	}

	public void StartCutIn()
	{
		mViewFlg = true;
		mViewTime = 0;
		// Only x is reset, so the portrait starts its slide from the same column but keeps its
		// current height and depth.
		mCutIn.transform.position = new Vector3(mCutInStartPos.x, mCutIn.transform.position.y, mCutIn.transform.position.z);
		mBackFrame.transform.localScale = new Vector3(1f, 0, 1);
		mBackFrame.color = new Color(1f, 1f, 1f, 0);
		mBackFade.color = new Color(0, 0, 0, 0);

		int sele_num = PlayerPrefs.GetInt("Pref_SelectChar");
		string[] names = new string[]{"Red", "Blue", "Green", "Yellow", "Pink"};
		mCutIn.spriteId = mCutIn.GetSpriteIdByName("Stand_" + names[sele_num] + "_0");

		// Simulate(0) rewinds the three particle systems to time zero before the next run.
		mBackEffect[0].Simulate(0);
		mBackEffect[1].Simulate(0);
		mBackEffect[2].Simulate(0);
	}
}
