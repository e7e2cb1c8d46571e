/*
 * Runs a selection screen for five characters. Each character's unlock state is stored in
 * PlayerPrefs as Pref_OpenChar_i, the confirmed choice as Pref_SelectChar, and the spendable
 * points in Define.ShopPoint. Init restores the selection and icon states, and AnimetionInit
 * builds a preview sprite from the prefab. Clicking a different icon switches the preview and the
 * typed text. Clicking the current icon again either offers to unlock the character or saves it as
 * the choice. Dialog answers come back through handlers named as strings.
 */
using UnityEngine;

public class SelectScene : MonoBehaviour
{
		public GameObject mMyObject;
		public SelectTextMessage mSelectMessage;
		public GameObject CharSpritePref;

		public tk2dSprite[] mIcon_Sprite;
		public GameObject[] mLockObject;
		public TextMesh mPointText;
		public SelectComment mSelectComment;
		public GameObject mChangeBt;

		/// <summary>
		/// Unlock cost in LP for each character index 0 to 4. Index 0 costs nothing and is marked
		/// open in Init.
		/// </summary>
		int[] CHAR_POINT = new int[]
		{
				0,
				7000,
				1000,
				10000,
				4000
		};

		/// <summary>
		/// ChangeFlg chooses which of two sprite variants SetSprite shows, and OnClickChange
		/// toggles it.
		/// </summary>
		private int SelectCharctor;
		private bool ChangeFlg;
		private SelectCharSprite mCharSprite;

		// Use this for initialization
		void Start ()
		{
				Init ();
				AnimetionInit();
		}

		void Init ()
		{
				ChangeFlg = false;

				// Character 0 is marked unlocked on every Init.
				PlayerPrefs.SetInt("Pref_OpenChar_" + 0,1);

				// When Pref_SelectSceneFlg is 0 the selection resets to character 0 and is saved;
				// otherwise the saved choice is restored.
				if (PlayerPrefs.GetInt ("Pref_SelectSceneFlg", 0) == 0) {
					SelectCharctor = 0;
					PlayerPrefs.SetInt ("Pref_SelectChar",0);
				} else {
					SelectCharctor = PlayerPrefs.GetInt ("Pref_SelectChar",0);
				}

				// Removes the preview left from an earlier activation before a new one may be
				// built.
				if(mCharSprite != null) {
					Destroy (mCharSprite.gameObject);
				}
				mSelectMessage.StartText (SelectCharctor);

				// Locked characters get a grey icon and keep their lock object, while unlocked
				// ones only have their lock object hidden.
				for (int i = 0; i < 5; i++) {
						if (PlayerPrefs.GetInt ("Pref_OpenChar_" + i, 0) == 0) {
								mIcon_Sprite [i].color = new Color (0.5f, 0.5f, 0.5f);
						} else {
							mLockObject[i].SetActive(false);
						}
				}
				AdManager.Instance.ShowAdmobBanner (false);
				AdManager.Instance.ShowDirectTap (false, 50, 2, "'horizontal'", "'top-left'");
				SetPointText ();
		}

		public void AnimetionInit ()
		{

				// No preview is built while the panel object is inactive.
				if (!mMyObject.activeSelf)
						return;

				mCharSprite = ((GameObject)Instantiate (CharSpritePref)).transform.GetComponent<SelectCharSprite>();
				mCharSprite.transform.parent = mMyObject.transform;
				mCharSprite.SetSprite (ChangeFlg, SelectCharctor);

				SetPointText ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// The point label is refreshed every frame so that changes to Define.ShopPoint
				// made elsewhere show at once.
				SetPointText();
		}

		public void SetActive (bool _flg)
		{
				if (_flg) {
						mMyObject.SetActive (true);
						Init ();
						// Init runs while the flag is still set, so the saved character is
						// restored before the preview is built. The flag is cleared afterwards, so
						// a later activation starts from character 0.
						if (PlayerPrefs.GetInt ("Pref_SelectSceneFlg", 0) == 1) {
								AnimetionInit();
						}
						PlayerPrefs.SetInt ("Pref_SelectSceneFlg", 0);
				} else {
						mMyObject.SetActive (false);
				}
		}

		public void OnClickRed()
		{
			OnClickIcon(0);
		}
	
		public void OnClickBlue()
		{
			OnClickIcon(1);
		}
	
		public void OnClickGreen()
		{
			OnClickIcon(2);
		}

		public void OnClickYellow()
		{
			OnClickIcon(3);
		}

		public void OnClickPink()
		{
			OnClickIcon(4);
		}


		void OnClickIcon (int _select)
		{
				// A second click on the selected icon confirms it: a locked character opens the
				// unlock dialog, and an unlocked one is saved as the choice.
				if (SelectCharctor == _select) {
						SoundManager.instance.PlayOneShot(5);
						if (PlayerPrefs.GetInt ("Pref_OpenChar_" + SelectCharctor, 0) == 0) {
 
								string text = string.Empty;
								if (Define.Language == 0) {
										text = CHAR_POINT[SelectCharctor] + "LPを消費して" + System.Environment.NewLine + "新キャラクター" + System.Environment.NewLine + "「" + SelectTextMessage.CHAR_NAME[Define.Language][SelectCharctor] + "」を" + System.Environment.NewLine + "使用できるようにします";
								} else {
										text = "It allows you to" + System.Environment.NewLine + "use [" + SelectTextMessage.CHAR_NAME[Define.Language][SelectCharctor] + "]"
												+ System.Environment.NewLine + "when I use" + System.Environment.NewLine + CHAR_POINT[SelectCharctor] + "LP";
								}

								// Button labels pair by index with handler method names given as
								// strings, so these handler names must keep matching.
								SystemDialog.ShowSelectDialog(gameObject,
											text, new string[] { "OPEN", "CANCEL" }, new string[] { "OnClickOpenBt", "OnClickCancelBt" });

						} else {
								PlayerPrefs.SetInt ("Pref_SelectChar", SelectCharctor);
								mSelectComment.CommentStart (SelectCharctor);
						}
				} else {
						// A click on another icon only changes the text and the preview; nothing
						// is saved until that icon is clicked again.
						SoundManager.instance.PlayOneShot(18);
						SelectCharctor = _select;
						mSelectMessage.StartText (SelectCharctor);

						ChangeCharSprite ();

				}
		}

		/// <summary>
		/// Replaces the preview with a fresh one that shows the first variant. A locked character
		/// is greyed and the change button is hidden for it.
		/// </summary>
		void ChangeCharSprite ()
		{
				mCharSprite.SpriteDelete ();

				ChangeFlg = false;
				mCharSprite = ((GameObject)Instantiate (CharSpritePref)).transform.GetComponent<SelectCharSprite>();
				mCharSprite.transform.parent = mMyObject.transform;
				mCharSprite.SetSprite (ChangeFlg, SelectCharctor);
				if (PlayerPrefs.GetInt ("Pref_OpenChar_" + SelectCharctor, 0) == 0) {
						mCharSprite.SetColor (new Color (0.5f, 0.5f, 0.5f));
						mChangeBt.SetActive(false);
				}else{
					mChangeBt.SetActive(true);
				}
		}

		void SetPointText ()
		{
			mPointText.text = Define.ShopPoint + " LP";
		}

		public void OnClickOpenBt ()
		{
				int cnt = CHAR_POINT [SelectCharctor];

				// Example: with 8000 LP, unlocking index 1 (7000) leaves 1000, while index 3
				// (10000) fails and the dialog offers the shop.
				if (cnt <= Define.ShopPoint) {
						Define.ShopPoint -= cnt;
						PlayerPrefs.SetInt ("Pref_OpenChar_" + SelectCharctor, 1);
						SetPointText ();

						tk2dSprite iconSp = mIcon_Sprite [SelectCharctor];

						Color c = new Color (1f, 1f, 1f, 1f);

						mCharSprite.transform.GetComponent<tk2dSprite> ().color = c;
						iconSp.color = c;
						mLockObject [SelectCharctor].SetActive (false);

						mChangeBt.SetActive(true);

						// Character indexes map to achievement indexes in a different order: 2 to
						// 0, 4 to 1, 1 to 2, 3 to 3, and index 0 reports nothing.
						switch (SelectCharctor) {
						case 2:
								GoogleManager.instance.ReportAchievement (GoogleManager.ACHIEVE_TYPE.CHAR_RELEASE, 0);
								break;
						case 4:
								GoogleManager.instance.ReportAchievement (GoogleManager.ACHIEVE_TYPE.CHAR_RELEASE, 1);
								break;
						case 1:
								GoogleManager.instance.ReportAchievement (GoogleManager.ACHIEVE_TYPE.CHAR_RELEASE, 2);
								break;
						case 3:
								GoogleManager.instance.ReportAchievement (GoogleManager.ACHIEVE_TYPE.CHAR_RELEASE, 3);
								break;
						}
				} else {
						string text = string.Empty;
						if (Define.Language == 0) {
								text = "LPが足りません" + System.Environment.NewLine + "LPは星を集めるか" + System.Environment.NewLine + "Shopで購入する事が" + System.Environment.NewLine + "できます";
						} else {
								text = "An LP is insufficient." + System.Environment.NewLine + "I gather stars or" + System.Environment.NewLine + "can purchase it" + System.Environment.NewLine + "in Shop.";
						}
						SystemDialog.ShowSelectDialog (gameObject, text, new string[] { "CLOSE", "SHOP" }, new string[] { "OnClickCancelBt", "OnClickDialogShop" });

				}
		}

		public void OnClickCancelBt ()
		{
				//何も変わらない
		}

		public void OnClickDialogShop ()
		{
				SoundManager.instance.PlayOneShot(5);
				ShopDialog.ShowDialog ();
		}


		void OnClickChange ()
		{
				SoundManager.instance.PlayOneShot(18);

				mCharSprite.SpriteDelete ();
				// Toggles the variant and rebuilds the preview with it; a locked character stays
				// grey.
				ChangeFlg = !ChangeFlg;

				mCharSprite = ((GameObject)Instantiate (CharSpritePref)).transform.GetComponent<SelectCharSprite>();
				mCharSprite.transform.parent = mMyObject.transform;
				mCharSprite.SetSprite (ChangeFlg, SelectCharctor);
				if (PlayerPrefs.GetInt ("Pref_OpenChar_" + SelectCharctor, 0) == 0) { 
						mCharSprite.SetColor (new Color (0.5f, 0.5f, 0.5f));
				}
		}

		public void OnClickDebug ()
		{
			SoundManager.instance.PlayOneShot(5);
				// Adds 1000 LP per call.
				Define.ShopPoint += 1000;
		}
}
