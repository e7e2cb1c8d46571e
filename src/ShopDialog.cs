/*
 * Runs a shop dialog that ShowDialog creates from the Prefab/ShopDialog resource. Each frame it
 * fades a black overlay toward 0.8 alpha and slides the panel in from the left to this object's x.
 * Closing or taking the reward sets RIGHT_END, which fades the overlay out and slides the panel
 * right until it is 100 units past this object's x, then destroys this object. Point buttons open
 * the billing window with a product id, but only once billing is initialised.
 */
using UnityEngine;

public class ShopDialog : MonoBehaviour
{
		private const float DIALOG_SPEED = 8.5f;
		private const int DIALOG_TEXT_INTERVAL = 30;
		private const int TEXT_TIPE_TIME = 3;

		enum DIALOG_MOVE
		{
				START,
				LEFT_END,
				RIGHT_END,
		};

		private DIALOG_MOVE mDialogMove;
		public GameObject mDialogObject;
		public tk2dSprite mFade;
		public GameObject mUserDialog;
		private int mTimeCnt;

		// Use this for initialization
		void Start ()
		{
				mDialogMove = DIALOG_MOVE.START;

				mFade.color = new Color (0, 0, 0, 0);

				mTimeCnt = 0;
		}

		public static void ShowDialog ()
		{
				Instantiate (Resources.Load ("Prefab/ShopDialog"));
		}

		void Update ()
		{
				FadeUpdate ();
				DialogUpdate ();

				mTimeCnt ++;
		}

		void FadeUpdate ()
		{
				switch (mDialogMove) {
				case DIALOG_MOVE.START:
						// Alpha rises by 0.04 per frame, so from 0 it reaches about 0.8 after 20
						// frames and stops. In the exit states it falls by the same step until it
						// is no longer above 0.
						if (mFade.color.a < 0.8f) {
								mFade.color = new Color (0, 0, 0, mFade.color.a + 0.04f);
						}
						break;
				case DIALOG_MOVE.LEFT_END:
				case DIALOG_MOVE.RIGHT_END:
						if (mFade.color.a > 0) {
								mFade.color = new Color (0, 0, 0, mFade.color.a - 0.04f);
						}
						break;
		
				}
		}

		void DialogUpdate ()
		{
				switch (mDialogMove) {
				case DIALOG_MOVE.START:
						//左に隠れてるよー
						if (transform.position.x > mDialogObject.transform.position.x) {
								// Moves the panel 8.5 units per frame; if a step overshoots, the
								// check below snaps it to this object's x, which ends the
								// slide-in.
								mDialogObject.transform.Translate (DIALOG_SPEED, 0, 0);
								if (transform.position.x < mDialogObject.transform.position.x) {
										mDialogObject.transform.position = new Vector3 (transform.position.x,
				                  mDialogObject.transform.position.y, mDialogObject.transform.position.z);
								}
						}
						break;
				// Slides the panel left until it is 100 units left of this object's x, then
				// destroys this object.
				case DIALOG_MOVE.LEFT_END:
						if (-100.0f + transform.position.x < mDialogObject.transform.position.x) {
								mDialogObject.transform.Translate (-DIALOG_SPEED, 0, 0);
						} else {
								// Destroying this object ends the dialog; another one appears only
								// after a new ShowDialog call.
								Destroy (gameObject);
						}
						break;
				case DIALOG_MOVE.RIGHT_END:
						//右に隠れてるよー
						if (100.0f + transform.position.x > mDialogObject.transform.position.x) {
								mDialogObject.transform.Translate (DIALOG_SPEED, 0, 0);
						} else {
								Destroy (gameObject);
						}
						break;
				}
		}

		public void OnClickClose ()
		{
				SoundManager.instance.PlayOneShot(5);
				// The exit state fades the overlay and moves the panel right until it is 100 units
				// past this object's x, then destroys the dialog.
				mDialogMove = DIALOG_MOVE.RIGHT_END;
		}

		void ClickPointBt_1000()
		{
				SoundManager.instance.PlayOneShot(5);

				// When billing is not initialised, the click only plays the sound.
				if (GameBillingManagerExample.isInited) {
						Debug.Log ("BUY!!");
						BillingManager.instance.ShowBillingWindow ("1000lp");
				}
		}

		void ClickPointBt_4000()
		{
				SoundManager.instance.PlayOneShot(5);

				if (GameBillingManagerExample.isInited) {
						Debug.Log ("BUY!!");
						BillingManager.instance.ShowBillingWindow ("4000lp");
				}
		}

		void ClickPointBt_7000()
		{
				SoundManager.instance.PlayOneShot(5);

				if (GameBillingManagerExample.isInited) {
						Debug.Log ("BUY!!");
						BillingManager.instance.ShowBillingWindow ("7000lp");
				}
		}

		void ClickPointBt_11000()
		{
				SoundManager.instance.PlayOneShot(5);

				if (GameBillingManagerExample.isInited) {
						Debug.Log ("BUY!!");
						BillingManager.instance.ShowBillingWindow ("11000lp");
				}
		}

		void ClickPointBt_15000()
		{
				SoundManager.instance.PlayOneShot(5);

				if (GameBillingManagerExample.isInited) {
						Debug.Log ("BUY!!");
						BillingManager.instance.ShowBillingWindow ("15000lp");
				}
		}
		void ClickUserDialogOpen()
		{
			SoundManager.instance.PlayOneShot(5);
			// Shows or hides the user dialog without changing the slide state.
			mUserDialog.SetActive(true);

		}

		void ClickUserDialogClose()
		{
			SoundManager.instance.PlayOneShot(5);
			mUserDialog.SetActive(false);
		}

		void ClickReward()
		{
			SoundManager.instance.PlayOneShot(5);

			AdManager.Instance.ShowTapJoyOffers();
			// Opens the offer wall and starts the exit slide in the same click.
			mDialogMove = DIALOG_MOVE.RIGHT_END;
		}
}
