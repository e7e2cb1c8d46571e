/*
 * Types out a character's name and then its description one character at a time, in the language
 * chosen by Define.Language, and plays a sound whenever the shown length changes. StartText clears
 * both texts, resets the counters and starts the effect. FixedUpdate then advances a tick counter
 * and shows the prefix whose length is the counter divided by TEXT_TIPE_TIME, so each character
 * takes three ticks.
 */
using UnityEngine;

public class SelectTextMessage : MonoBehaviour
{
		/// <summary>
		/// Fixed-update ticks per revealed character.
		/// </summary>
		private const int TEXT_TIPE_TIME = 3;


		private int mNameStringCnt;
		private int mDataStringCnt;
		private int mSelectChar;
		private bool mSelectTextFlg;
		public TextMesh mNameText;
		public TextMesh mDataText;

		public Font[] LanguageFont;

		/// <summary>
		/// The outer index is the language (0 Japanese, 1 English), and the inner index is the
		/// character, 0 to 4, as used by SelectScene.
		/// </summary>
		public static string[][] CHAR_NAME =
		{
				new string[]{//Japanese
						"ユウキ",
						"ロクシー",
						"ハヤテ",
						"マックス",
						"サクラ"
				},
				new string[]{//English
						"YUKI",
						"LOXY",
						"HAYATE",
						"MAX",
						"SAKURA"
				}
		};

		public int NameWordCnt; //他のキャラと名前の頭が同じ事があるのでintで比較
		/// <summary>
		/// Both fields hold the last shown prefix length. Init sets them to -1, so the first shown
		/// length also plays a sound.
		/// </summary>
		public int DataWordCnt;

		string[][] mDataTextString =
		{
				new string[]{//Japanese
						"正義感が強い熱血漢" + System.Environment.NewLine +
						"祖父の発明品を" + System.Environment.NewLine +
						"駆使して悪と戦う!" + System.Environment.NewLine + System.Environment.NewLine +
						"フィーバーモードの" + System.Environment.NewLine +
						"持続時間が長い",

						"町を守る女性警官" + System.Environment.NewLine +
						"平和を乱す悪を" + System.Environment.NewLine +
						"正義の手錠で" + System.Environment.NewLine +
						"逮捕する!" + System.Environment.NewLine + System.Environment.NewLine +
						"ライトニングゲージ" + System.Environment.NewLine +
						"が溜まりやすい",
						
						"古くから悪と戦う" + System.Environment.NewLine +
						"忍者の末裔" + System.Environment.NewLine +
						"素早い身のこなしで" + System.Environment.NewLine +
						"敵を翻弄する！" + System.Environment.NewLine + System.Environment.NewLine +
						"ジャンプ力が高い",

						"正義の覆面レスラー" + System.Environment.NewLine +
						"リングネームは" + System.Environment.NewLine +
						"「Mask The" + System.Environment.NewLine +
						"       Lightning」" + System.Environment.NewLine + System.Environment.NewLine +
						"ビッグキャノン" + System.Environment.NewLine +
						"キャノン飛距離UP!",

						"歌って踊って戦える" + System.Environment.NewLine +
						"人気急上昇中の歌手" + System.Environment.NewLine +
						"今日もステージの" + System.Environment.NewLine +
						"平和を守ります！" + System.Environment.NewLine + System.Environment.NewLine +
						"フィーバーゲージが" + System.Environment.NewLine +
						"溜まりやすい" + System.Environment.NewLine,
				},
				new string[]{//English
						"A hot-blooded" + System.Environment.NewLine +
						"with a strong" + System.Environment.NewLine +
						"sense of justice." + System.Environment.NewLine + System.Environment.NewLine +
						"Increased" + System.Environment.NewLine +
						"Fever Mode",

						"Policewoman to" + System.Environment.NewLine +
						"protect the town" + System.Environment.NewLine + System.Environment.NewLine +
						"Faster Lightning" + System.Environment.NewLine +
						"gauge charge",
						
						"Descendant of" + System.Environment.NewLine +
						"an old" + System.Environment.NewLine +
						"ninja clan." + System.Environment.NewLine + System.Environment.NewLine +
						"Increased" + System.Environment.NewLine +
						"Jump!",

						"Masked wrestler" + System.Environment.NewLine +
						"of justice" + System.Environment.NewLine + System.Environment.NewLine +
						"Increased" + System.Environment.NewLine +
						"Cannon power and" + System.Environment.NewLine +
						"Big Cannon power",

						"Singing," + System.Environment.NewLine +
						"dancing,fighter" + System.Environment.NewLine +
						"A popular artist" + System.Environment.NewLine +
						"on the rise." + System.Environment.NewLine + System.Environment.NewLine +
						"Faster Fever" + System.Environment.NewLine +
						"gauge charge" + System.Environment.NewLine,
				},
		};


		// Use this for initialization
		void Awake ()
		{
				mSelectTextFlg = false;
				mSelectChar = 0;

				// Only the name text is switched to the language font, and Define.Language must be
				// a valid index into LanguageFont.
				mNameText.font = LanguageFont [Define.Language];
				mNameText.renderer.material = LanguageFont [Define.Language].material;
				
				Init ();
		}

		void Init ()
		{
				mNameText.text = string.Empty;
				mDataText.text = string.Empty;
				mDataStringCnt = 0;
				// Integer division truncates toward zero, so counts -20 to -3 give a negative
				// length and show nothing for 18 ticks, and counts -2 to 2 all give length 0.
				mNameStringCnt = -20;

				NameWordCnt = -1;
				DataWordCnt = -1;
		}

		void FixedUpdate ()
		{
				if (mSelectTextFlg) {
						// The name phase runs while the length is at most the name's length. For
						// YUKI (4 characters), lengths 0 to 4 are shown, and the phase ends when
						// the count reaches 15, because 15 / 3 = 5.
						if (CHAR_NAME[Define.Language][mSelectChar].Length + 1 > mNameStringCnt / TEXT_TIPE_TIME) {
								if (mNameStringCnt / TEXT_TIPE_TIME >= 0) {

										if (mNameStringCnt / TEXT_TIPE_TIME != NameWordCnt) {
												SoundManager.instance.PlayOneShot(20);
										}

										NameWordCnt = mNameStringCnt / TEXT_TIPE_TIME;

										mNameText.text = CHAR_NAME[Define.Language][mSelectChar].Substring (0, mNameStringCnt / TEXT_TIPE_TIME);
								}
								mNameStringCnt ++;
						} else if (mDataTextString[Define.Language][mSelectChar].Length + 1 > mDataStringCnt / TEXT_TIPE_TIME) {
								// Length 0 is skipped for the description, so its first sound
								// plays at length 1, when the count reaches 3.
								if (mDataStringCnt / TEXT_TIPE_TIME != 0) {

										if (mDataStringCnt / TEXT_TIPE_TIME != DataWordCnt) {
												SoundManager.instance.PlayOneShot(20);        
										}

										DataWordCnt = mDataStringCnt / TEXT_TIPE_TIME;

										mDataText.text = mDataTextString[Define.Language][mSelectChar].Substring (0, mDataStringCnt / TEXT_TIPE_TIME);
								}
								mDataStringCnt ++;
						} else {
								// Both texts are complete, and later ticks do nothing until
								// StartText is called again.
								mSelectTextFlg = false;
						}

				}
		}


		public void StartText (int _selectChar)
		{
				// Calling this while text is still typing restarts from empty with the new
				// character.
				Init ();
				mSelectChar = _selectChar;
				mSelectTextFlg = true;
		}
}
