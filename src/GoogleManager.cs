/*
 * Wraps Google Play connection, achievements and leaderboards in one persistent instance. Start
 * picks a text index from the system language, and ShowAchivement and ShowLeaderBoard use it for
 * the not-connected dialog. That dialog's buttons call OnClickDialogConnect and OnClickBack by
 * name. Achievements are addressed by an ACHIEVE_TYPE row in ACHIEVEMENT_ID plus a position in
 * that row, and leaderboards by an index into LEADERBOARD_ID, which is set in the inspector. Awake
 * also runs OutPutAchievementString, which writes achievement names from ids.xml in the same
 * quoted form the table uses.
 */
using System;
using System.IO;
using UnityEngine;


public class GoogleManager : MonoBehaviour {
	private static GoogleManager instance_ = null;
	/// <summary>
	/// The int value of each member selects a row of ACHIEVEMENT_ID, so members and rows must stay
	/// in the same order.
	/// </summary>
	public enum ACHIEVE_TYPE
	{
		CHAR_RELEASE, // キャラ開放
		PLAY_TIME, // プレイ数

		HEIGHT, // 出現した高さでの取得なので気をつける
		START_PT, // ゲーム開始前のＰＴ所持数
		TOTAL_SCORE, // 合計スコア
	};
	public string[] LEADERBOARD_ID;
	/// <summary>
	/// Within each row, the position is the _idIndex given to ReportAchievement; PLAY_TIME with
	/// index 2 selects the third entry of the second row.
	/// </summary>
	private string[][] ACHIEVEMENT_ID = new string[][]
	{
		new string[]
		{
			"achievement_charactorhayaterelease",
			"achievement_charactorsakurarelease",
			"achievement_charactorloxyrelease",
			"achievement_charactormaxrelease",
		},
		new string[]
		{
			"achievement_50_times_the_number_of_plays",
			"achievement_100_times_the_number_of_plays",
			"achievement_200_times_the_number_of_plays",
			"achievement_300_times_the_number_of_plays",
			"achievement_400_times_the_number_of_plays",
			"achievement_500_times_the_number_of_plays",
			"achievement_600_times_the_number_of_plays",
			"achievement_700_times_the_number_of_plays",
			"achievement_800_times_the_number_of_plays",
			"achievement_900_times_the_number_of_plays",
			"achievement_1000_times_the_number_of_plays",
		},
		new string[]
		{
			"achievement_500m_over",
			"achievement_1000m_over",
			"achievement_2000m_over",
			"achievement_3000m_over",
			"achievement_4000m_over",
			"achievement_5000m_over",
			"achievement_6000m_over",
			"achievement_7000m_over",
			"achievement_8000m_over",
			"achievement_9000m_over",
			"achievement_10000m_over",
		},
		new string[]
		{
			"achievement_star_1000_point_get",
			"achievement_star_3000_point_get",
			"achievement_star_5000_point_get",
			"achievement_star_7000_point_get",
			"achievement_star_10000_point_get",
			"achievement_star_15000_point_get",
			"achievement_star_20000_point_get",
			"achievement_star_25000_point_get",
			"achievement_star_30000_point_get",
			"achievement_star_35000_point_get",
			"achievement_star_40000_point_get",
			"achievement_star_45000_point_get",
			"achievement_star_50000_point_get",
		},
		new string[]
		{
			"achievement_get_total_score_5000pt",
			"achievement_get_total_score_10000pt",
			"achievement_get_total_score_20000pt",
			"achievement_get_total_score_30000pt",
			"achievement_get_total_score_40000pt",
			"achievement_get_total_score_50000pt",
			"achievement_get_total_score_60000pt",
			"achievement_get_total_score_70000pt",
			"achievement_get_total_score_80000pt",
			"achievement_get_total_score_90000pt",
			"achievement_get_total_score_100000pt",
		},
	};

	/// <summary>
	/// 0 selects the Japanese text and 1 the English; it stays 0 until Start runs.
	/// </summary>
	private int mLanguege;
	/// <summary>
	/// Splitting on the double quote leaves each quoted attribute value as its own token.
	/// </summary>
	private static string[] KUGIRI_STR = new string[]{ "\"" };
	private static string[] CHECK_STRING;
	private static string[] showText = null;
	void Awake()
	{
		if (null == instance_)
		{
			instance_ = this;
			
			DontDestroyOnLoad(this.gameObject);

			OutPutAchievementString ();
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	void Start()
	{
		// Compares the SystemLanguage enum's name as a string.
		if ( Application.systemLanguage.ToString() == "Japanese" )
		{
			mLanguege = 0;
		}
		else
		{
			mLanguege = 1;
		}
	}
	// インスタンス
	public static GoogleManager instance
	{
		get
		{
			return instance_;
		}
	}
	public void Connect()
	{
		Singleton<GooglePlayConnection>.instance.connect();
	}
	public void DisConnect()
	{
		Singleton<GooglePlayConnection>.instance.disconnect();
	}
	public bool IsConnect()
	{
		return GooglePlayConnection.CheckState();
	}
	/// <summary>
	/// Called by name from the dialog; it disconnects when connected and connects otherwise, and
	/// shows the step on the status bar.
	/// </summary>
	private void OnClickDialogConnect()
	{
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_StatusBar.text =  "Disconnecting from Play Service...";
			Singleton<GooglePlayConnection>.instance.disconnect();	
		} else {
			SA_StatusBar.text = "Connecting to Play Service...";
			Singleton<GooglePlayConnection>.instance.connect();
		}
	}

	/// <summary>
	/// The name handed over for the Back button; it does nothing here.
	/// </summary>
	private void OnClickBack()
	{
	}

	public void ShowAchivement()
	{
		if (IsConnect ()) 
		{
			Singleton<GooglePlayManager>.instance.showAchivmentsUI();
		} 
		else
		{
			string[] str = new string[]{ 
				"Google+に接続されて" + System.Environment.NewLine + "いません",
				"It is not connected" + System.Environment.NewLine + "to Google+",
			};
			SystemDialog.ShowSelectDialog(this.gameObject, 
			                              str[mLanguege],
			                              new string[]{ "Connect","Back"},
			                              new string[] {  "OnClickDialogConnect", "OnClickBack" });
		}
	}

	/// <summary>
	/// リーダーボードの表示
	/// </summary>
	/// <param name="_no">リーダーボードID番号</param>
	public void ShowLeaderBoard(int _no)
	{
		if(IsConnect())
		{
			Singleton<GooglePlayManager>.instance.showLeaderBoardById(LEADERBOARD_ID[_no]);
		}
		else
		{
			string[] str = new string[]{ 
				"Google+に接続されて" + System.Environment.NewLine + "いません",
				"It is not connected" + System.Environment.NewLine + "to Google+",
			};
			SystemDialog.ShowSelectDialog(this.gameObject, 
			                              str[mLanguege],
			                              new string[]{ "Connect","Back"},
			                              new string[] {  "OnClickDialogConnect", "OnClickBack" });
		}
	}

	public void SubmitLeaderBoard(int _idIndex, int _score)
	{

		// An index at or past the array length only writes a log line.
		if (_idIndex < LEADERBOARD_ID.Length)
		{
			Singleton<GooglePlayManager>.instance.submitScoreById(LEADERBOARD_ID[_idIndex], _score);
		}
		else
		{
			Debug.Log("Nothing LeaderBoard");
		}
	}
	// 実績解放
	public void ReportAchievement(ACHIEVE_TYPE _type,int _idIndex)
	{
		// When not connected, the report is dropped and nothing keeps it for later.
		if (!IsConnect()) return;

		// HEIGHT is 2 and its row has 11 entries, so _idIndex 0 through 10 reports, while 11 only
		// logs.
		if (_idIndex < ACHIEVEMENT_ID[((int)_type)].Length)
		{
			Singleton<GooglePlayManager>.instance.reportAchievement(ACHIEVEMENT_ID[((int)_type)][_idIndex]);
			Debug.Log("Achievement Type_" + _type + " ID_" + _idIndex);
		}
		else
		{
			Debug.Log("Nothing Achievement Type_" + _type + " ID_" + _idIndex);
		}

	}

	/// <summary>
	/// ids.xmlを参照して、実績のＩＤリストを取得します
	/// achievementdata.txtに保存します
	/// </summary>
	public static void OutPutAchievementString()
	{
		// Runs from Awake and reads a file under Application.dataPath. A built game has no ids.xml
		// there, and writes nothing.
		string _filePath = Application.dataPath + "/Plugins/Android/res/values/ids.xml";
		if (!File.Exists(_filePath)) return;
		// Splits the XML into lines on '\n', so each line is searched separately.
		string[] allString = File.ReadAllText(_filePath).Split('\n');

		// StreamWriter creates or overwrites this file, so each run replaces the previous list.
		_filePath = Application.dataPath + "/Manager/GoogleManager/achievementdata.txt";
		StreamWriter sw = new StreamWriter(_filePath);


		for (int i = 0; i < allString.Length; i++)
		{
			// A line like <item name="achievement_x" type="string"/> splits into tokens, and only
			// achievement_x contains the marker.
			showText = allString[i].Split(KUGIRI_STR,StringSplitOptions.RemoveEmptyEntries);
			for (int j = 0; j < showText.Length; j++)
			{
				if (showText[j].IndexOf("achievement_") >= 0)
				{
					// Written as a quoted literal with a trailing comma, ready to paste into
					// ACHIEVEMENT_ID.
					sw.WriteLine("\"" + showText[j] + "\",");
				}
			}
		}

		// Flush and Close push any buffered text to disk before the method returns.
		sw.Flush();
		sw.Close();
	}
}
