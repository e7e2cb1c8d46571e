/*
 * Turns the finished run into display texts and saved records on the first call, then shows the
 * house ad; later calls return at once. Stars are added to the shop points, the total goes to the
 * local ranking and the leaderboard, and four achievement ladders are checked against their tier
 * tables. The three buttons play an effect and fade to another level.
 */
using UnityEngine;

/// <summary>
/// リザルト画面。StartResult で表示され(それまでは非表示)、一度だけ記録を残す:
/// ランキング、プレイ回数、LP(星のスコア)、リーダーボード、実績、ホワイトボードモード開放、ハウス広告。
/// </summary>
public class Result : MonoBehaviour
{
	// 実績の段階(GoogleManager の ACHIEVEMENT_ID の並び)
	static int[] PLAY_TIME_TIER = new int[]{ 50, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
	static int[] HEIGHT_TIER = new int[]{ 500, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000 };
	static int[] START_PT_TIER = new int[]{ 1000, 3000, 5000, 7000, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 45000, 50000 };
	static int[] TOTAL_SCORE_TIER = new int[]{ 5000, 10000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000 };

	public Player player;
	public Score score;
	public Fade fade;
	public HouseAd house_ad;

	public TextMesh distance_text;	// 距離
	public TextMesh star_text;		// 星
	public TextMesh speed_text;		// 最高速度
	public TextMesh total_text;		// 合計

	public float total_float;		// 合計スコア(SendScore が送る)
	private bool result_flg;

	public void StartResult()
	{
		// GoalMessage は毎ステップ呼ぶので一度だけ
		if (result_flg)
		{
			return;
		}
		result_flg = true;
		gameObject.SetActive(true);

		int star = score.score;
		// The total is distance plus star points, truncated: 1234.7 m and 300 pt give total_float
		// 1534.7 and total 1534.
		total_float = player.Distance + star;
		int total = (int)total_float;

		distance_text.text = (int)player.Distance + "m";
		star_text.text = star + "pt";
		speed_text.text = player.max_speed + "km/h";
		total_text.text = total + "pt";

		// ローカルランキング
		Ranking.NewRanking(total);

		// プレイ回数
		int play_count = int.Parse(PlayerPrefs.GetString(Define.DEFINE_PLAY_COUNT, "0")) + 1;
		// The play count is kept in PlayerPrefs as a string, parsed and incremented above.
		PlayerPrefs.SetString(Define.DEFINE_PLAY_COUNT, "" + play_count);

		// 星のスコアをLPに
		int start_point = Define.ShopPoint;
		// start_point is the balance before this run's stars are added, and START_PT achievements
		// are judged on that value.
		Define.ShopPoint = start_point + star;

		// Google Play
		GoogleManager.instance.SubmitLeaderBoard(0, total);
		// ReportTier reports every tier reached, not only new ones: 250 plays reports indices 0 to
		// 2.
		ReportTier(GoogleManager.ACHIEVE_TYPE.PLAY_TIME, PLAY_TIME_TIER, play_count);
		ReportTier(GoogleManager.ACHIEVE_TYPE.HEIGHT, HEIGHT_TIER, (int)player.Distance);
		ReportTier(GoogleManager.ACHIEVE_TYPE.START_PT, START_PT_TIER, start_point);
		ReportTier(GoogleManager.ACHIEVE_TYPE.TOTAL_SCORE, TOTAL_SCORE_TIER, total);

		// ホワイトボードモード開放
		if (total >= Define.DEFINE_WHITE_MODE_POP_SCORE && PlayerPrefs.GetInt(Define.DEFINE_WHITE_MODE_POP, 0) == 0)
		{
			// Setting the flag limits the dialog to the first result that qualifies.
			PlayerPrefs.SetInt(Define.DEFINE_WHITE_MODE_POP, 1);
			string text;
			if (Define.Language == 0)
			{
				text = "ホワイトボードモードが" + System.Environment.NewLine + "タイトル画面で" + System.Environment.NewLine + "選べるようになりました";
			}
			else
			{
				text = "Whiteboard mode" + System.Environment.NewLine + "can now be chosen" + System.Environment.NewLine + "on the title screen";
			}
			SystemDialog.ShowWarningDialog(null, text, "OK", string.Empty);
		}

		// ハウス広告(出なければ Pop が隠す)
		house_ad.gameObject.SetActive(true);
		house_ad.Pop(true);
	}

	// 達した段階の実績をすべて解放
	void ReportTier(GoogleManager.ACHIEVE_TYPE type, int[] tier, int value)
	{
		for (int i = 0; i < tier.Length; i++)
		{
			if (value >= tier[i])
			{
				GoogleManager.instance.ReportAchievement(type, i);
			}
		}
	}

	// リトライ
	void OnClickRetry()
	{
		SoundManager.instance.PlayOneShot(5);
		fade.StartFade("Game");
	}

	// タイトルへ(ランキング表示)
	void OnClickTitle()
	{
		SoundManager.instance.PlayOneShot(5);
		// OnClickRetry, OnClickTitle and OnClickSelect each play SE 5 before fading; only the two
		// that go to Title set a PlayerPrefs flag first.
		PlayerPrefs.SetInt(Define.DEFINE_START_TITLE, 1);
		fade.StartFade("Title");
	}

	// キャラクター選択へ
	void OnClickSelect()
	{
		SoundManager.instance.PlayOneShot(5);
		PlayerPrefs.SetInt(Define.PREF_SELECT_FLG, 1);
		fade.StartFade("Title");
	}
}
