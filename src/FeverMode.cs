/*
 * Switches the fever visuals. SetFeverMode(true) flashes a white overlay at alpha 0.2 and loops
 * the speed-line particles. Outside fever, the overlay fades by ALPHA_DOWN per unpaused frame, and
 * pausing during fever turns looping off.
 */
using UnityEngine;

public class FeverMode : MonoBehaviour
{
	public ParticleSystem[] mSpeedEffect;
	public tk2dSprite mFade;
	public Pause pPause;
	public float ALPHA_DOWN = 0.01f;

	private bool mFeverModeFlg;

	void Start()
	{
		EffectRoop(false);
		for(int i = 0; i < mSpeedEffect.Length; i++)
		{
			mSpeedEffect[i].Pause();
		}
		mFade.color = new Color(1, 1, 1, 0);
	}

	void Update() 
	{
		if(!mFeverModeFlg)
		{
			if(pPause.PauseFlg)
			{
				return;
			}
			mFade.color = new Color(1, 1, 1, mFade.color.a - ALPHA_DOWN);
		}
		else
		{
			if(pPause.PauseFlg)
			{
				EffectRoop(false);
				return;
			}
			EffectRoop(true);
		}
	}

	private void EffectRoop(bool _flg)
	{
		for(int i = 0; i < mSpeedEffect.Length; i++)
		{
			// The loop stops at the first system that already has the wanted setting, leaving any
			// later systems unchanged.
			if(mSpeedEffect[i].loop == _flg)
			{
				return;
			}
			mSpeedEffect[i].loop = _flg;
			if(_flg)
			{
				mSpeedEffect[i].Simulate(0);
				mSpeedEffect[i].Play();
			}
		}
	}

	public void SetFeverMode(bool _flg)
	{
		if(mFeverModeFlg == _flg)
		{
			return;
		}

		if(_flg)
		{
			mFade.color = new Color(1, 1, 1, 0.2f);
			EffectRoop(true);
			mFeverModeFlg = true;
		}
		else
		{
			EffectRoop(false);
			mFeverModeFlg = false;
		}
	}
}
