/*
 * Draws a laser as two lines between a start and an end point, with an inner line at half width,
 * and stretches, turns and centres a particle effect along it every frame. In Update, anchors or
 * the object's own position feed the endpoints. Show drives a width animation that grows the beam
 * from zero to mLaserWideMax, or shrinks it to zero and deactivates the object. Start hides the
 * beam and takes its colour from the selected character.
 */
using UnityEngine;
//----------------------------------------------------------------
//// レーザー処理
//// 太さ変化と色の変化、伸び縮みする、パーティクルの移動
//----------------------------------------------------------------
public class LaserEffect : MonoBehaviour
{
		// Object
		public LineRenderer	mLaser;
		/// <summary>
		/// Inner line: it always gets half the outer width and sits one unit lower in z.
		/// </summary>
		public LineRenderer mLaserCenter;
		private Vector3		mLaserStartPos;
		private Vector3		mLaserEndPos;
	
		private const float WIDE_SPEED = 0.2f;
		public  float		mLaserWideMax;
		public bool 		START_POS_ONESELF = false;
		//Private
		private float LASER_LIGHT_EFFECT_RATE = 1.5f;
		public GameObject	mLaserStartPosAnchor;
		public GameObject	mLaserEndPosAnchor;
		public ParticleSystem mLaserLightEffect;
		private Vector3		mLaserLightEffectSize;
		private Vector3		mLaserLightEffectRot;
	
		public Color[]		mLaserColor;
		private float		mLaserWide;
		private bool		mShowFlg;
	

	

	

		public void SetLaserWide ( float _wide)
		{
				mLaserWide = _wide;
				mLaser.SetWidth (mLaserWide, mLaserWide);
				mLaserCenter.SetWidth (mLaserWide * 0.5f, mLaserWide * 0.5f);
		}

		public void SetLaserWide ( float _startwide, float _endwide)
		{
		
				mLaser.SetWidth (_startwide, _endwide);
				mLaserCenter.SetWidth (_startwide * 0.5f, _endwide * 0.5f);
		}

		public void SetLaserColor (Color _color)
		{
				mLaser.SetColors (_color, _color);
				mLaserLightEffect.startColor = _color;
		}

		public void Update ()
		{
			if(START_POS_ONESELF)
			{
				// START_POS_ONESELF takes priority over the start anchor. The end point updates
				// only when an end anchor exists.
				SetLaserStartPos (this.transform.position);
			}
			else if(mLaserStartPosAnchor != null)
			{
				SetLaserStartPos (mLaserStartPosAnchor.transform.position);
			}
			if (mLaserEndPosAnchor != null)
				SetLaserEndPos (mLaserEndPosAnchor.transform.position);
					
			// The particle scales with beam length. A 10-unit beam gives an emission rate of 15, a
			// start size of 1 and a y scale of 50.
			mLaserLightEffectSize.y = Vector3.Distance (mLaserStartPos, mLaserEndPos);
			mLaserLightEffect.transform.localScale = mLaserLightEffectSize * 5;
			mLaserLightEffect.emissionRate = mLaserLightEffectSize.y * LASER_LIGHT_EFFECT_RATE;
			mLaserLightEffect.startSize = mLaserLightEffectSize.y * 0.1f;
			mLaserLightEffectRot = mLaserLightEffect.transform.rotation.eulerAngles;
			// Atan2 gives the beam's angle from +x. Adding 90 degrees lines the particle's local y
			// axis up with the beam before it is moved to the midpoint.
			mLaserLightEffectRot.z = Mathf.Rad2Deg * Mathf.Atan2 (mLaserEndPos.y - mLaserStartPos.y, mLaserEndPos.x - mLaserStartPos.x) + 90;
			mLaserLightEffect.transform.rotation = Quaternion.Euler (mLaserLightEffectRot);
			mLaserLightEffect.transform.position = mLaserStartPos + (mLaserEndPos - mLaserStartPos) * 0.5f;
		
		
			
			// With WIDE_SPEED 0.2 and mLaserWideMax 1, the beam reaches full width in 5 frames.
			// Hiding shrinks it at the same rate and deactivates the object at 0, which also stops
			// further Update calls.
			if (mShowFlg) {
					if (mLaserWide < mLaserWideMax) {
							this.gameObject.SetActive (true);
							mLaserWide += WIDE_SPEED;
							if (mLaserWide >= mLaserWideMax) {
									mLaserWide = mLaserWideMax;
							}
					}
			} else {
					if (mLaserWide > 0) {
							mLaserWide -= WIDE_SPEED;
							if (mLaserWide <= 0) {
									mLaserWide = 0;
									this.gameObject.SetActive (false);
							}
					}
			}
		
			// Tapers the beam, so the start end gets two thirds of the current width.
			SetLaserWide (mLaserWide / 1.5f, mLaserWide);
				
		}

		void Start ()
		{
				// The beam starts at zero width and inactive, so Show(true) is needed to bring it
				// back.
				mLaserWide = 0;
				SetLaserWide (mLaserWide);
				mShowFlg = false;
				// The colour index comes from the saved character selection, so mLaserColor needs
				// an entry for each selectable index.
				SetLaserColor (mLaserColor[PlayerPrefs.GetInt ("Pref_SelectChar", 0)]);
				mLaserLightEffectSize = mLaserLightEffect.transform.localScale;
				mLaserLightEffectSize.x = mLaserWide * 2;
				this.gameObject.SetActive (false);
		
		}
	
		public void SetLaserPos (Vector3 _start, Vector3 _end)
		{
				mLaserStartPos = _start;
				// This overload pins both endpoints to this object's z. SetLaserStartPos and
				// SetLaserEndPos keep whatever z they are given.
				mLaserStartPos.z = this.transform.position.z;
				mLaser.SetPosition (0, mLaserStartPos);
				mLaserStartPos.z--;
				mLaserCenter.SetPosition (0, mLaserStartPos);
		
				mLaserEndPos = _end;
				mLaserEndPos.z = this.transform.position.z;
				mLaser.SetPosition (1, mLaserEndPos);
				mLaserEndPos.z--;
				mLaserCenter.SetPosition (1, mLaserEndPos);
		}

		public void SetLaserPos (Vector3 _end)
		{
				mLaserStartPos = this.transform.position;
				mLaser.SetPosition (0, mLaserStartPos);
				mLaserStartPos.z--;
				mLaserCenter.SetPosition (0, mLaserStartPos);
		
				mLaserEndPos = _end;
				mLaserEndPos.z = this.transform.position.z;
				mLaser.SetPosition (1, mLaserEndPos);
				mLaserEndPos.z--;
				mLaserCenter.SetPosition (1, mLaserEndPos);
		}

		public void SetLaserStartPos (Vector3 _start)
		{
				mLaserStartPos = _start;
				mLaser.SetPosition (0, mLaserStartPos);
				mLaserStartPos.z--;
				mLaserCenter.SetPosition (0, mLaserStartPos);
		}

		public void SetLaserEndPos (Vector3 _end)
		{
				mLaserEndPos = _end;
				mLaser.SetPosition (1, mLaserEndPos);
				mLaserEndPos.z--;
				mLaserCenter.SetPosition (1, mLaserEndPos);
		}

		public void SetLaserStartPosAnchor (GameObject _startAnchor)
		{
				mLaserStartPosAnchor = _startAnchor;
		}

		public void SetLaserEndPosAnchor (GameObject _endAnchor)
		{
				mLaserEndPosAnchor = _endAnchor;
		}

		public void Show (bool _flg)
		{
				// Showing restarts the grow animation from zero width. Hiding leaves the current
				// width in place for Update to shrink.
				if (_flg) {
						this.gameObject.SetActive (true);
					mLaserWide = 0;
					SetLaserWide (mLaserWide);
				}
				mShowFlg = _flg;
		}

		public bool GetShowFlg ()
		{
				return mShowFlg;
		}
}
