/*
 * Keeps a top-five score table in PlayerPrefs, with scores stored as strings and dates stored
 * under numbered keys, and fills five RankData rows from it. The rows are shown only while the
 * title is in its ranking state. NewRanking is static, so it can be called without an instance; it
 * places a higher score ahead of the first lower entry and rewrites all five keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ranking : MonoBehaviour {

  public TitleBase title_base;
  /// <summary>
  /// StartRanking indexes rows 0 to 4, and Update uses row 0's active state to stand for all rows.
  /// </summary>
  public RankData[] rank_data_list;

  /// <summary>
  /// Entry i pairs with rank_date_define[i], so both arrays must keep the same length and order.
  /// </summary>
  static string[] rank_score_define = new string[]{
    "RankingScore1",
    "RankingScore2",
    "RankingScore3",
    "RankingScore4",
    "RankingScore5"
  };

  static string[] rank_date_define = new string[] 
  {
    "RankingDate1",
    "RankingDate2",
    "RankingDate3",
    "RankingDate4",
    "RankingDate5"
  };

  private string language;

	// Use this for initialization
	void Start () {
    language = Application.systemLanguage.ToString();
    StartRanking();
	}
	
	// Update is called once per frame
	void Update () {
    // The rows are shown only while the title shows the ranking; the active state is toggled only when
    // it changes.
    if (title_base.SceneState == TitleBase.SCENE_RANKING) {
      if (!rank_data_list[0].gameObject.activeSelf) {
        for (int i = 0; i < rank_data_list.Length; i++) {
          rank_data_list[i].gameObject.SetActive(true);
        }
      }
    } else {
      if (rank_data_list[0].gameObject.activeSelf) {
        for (int i = 0; i < rank_data_list.Length; i++) {
          rank_data_list[i].gameObject.SetActive(false);
        }
      }
    }
	}

  public void StartRanking() {
    // An empty slot shows a row of long dashes as its date and 0pt as its score.
    rank_data_list[0].SetRankData(1 + "st", PlayerPrefs.GetString("RankingDate1", "ーーーーーーー"), PlayerPrefs.GetString("RankingScore1", "0") + "pt");
    rank_data_list[1].SetRankData(2 + "nd", PlayerPrefs.GetString("RankingDate2", "ーーーーーーー"), PlayerPrefs.GetString("RankingScore2", "0") + "pt");
    rank_data_list[2].SetRankData(3 + "rd", PlayerPrefs.GetString("RankingDate3", "ーーーーーーー"), PlayerPrefs.GetString("RankingScore3", "0") + "pt");
    rank_data_list[3].SetRankData(4 + "th", PlayerPrefs.GetString("RankingDate4", "ーーーーーーー"), PlayerPrefs.GetString("RankingScore4", "0") + "pt");
    rank_data_list[4].SetRankData(5 + "th", PlayerPrefs.GetString("RankingDate5", "ーーーーーーー"), PlayerPrefs.GetString("RankingScore5", "0") + "pt");
  }

  public static void NewRanking(int score) {
    bool is_new_record = false;
    List<int> ranking = new List<int>();
    List<string> ranking_date = new List<string>();
    for (int i = 0 ;i < rank_score_define.Length; i++) {
      // Scores are stored as strings, so int.Parse throws if a stored value is not an integer.
      ranking.Add(int.Parse(PlayerPrefs.GetString(rank_score_define[i], "0")));
      ranking_date.Add(PlayerPrefs.GetString(rank_date_define[i], "ーーーーーーー"));
    }
    for (int j = 0; j < rank_score_define.Length; j++) {
      // The comparison is strictly greater, so a tie goes below the existing entry, and a score
      // not above fifth place is not recorded. Example: with 900, 500, 300, 200, 100 stored, a
      // score of 400 is inserted at index 2, giving 900, 500, 400, 300, 200.
      if (score > int.Parse(PlayerPrefs.GetString(rank_score_define[j], "0"))) {
        ranking.Insert(j, score);
        ranking_date.Insert(j, System.DateTime.Now.ToString("yyyy/MM/dd"));
        is_new_record = true;
        break;
      }
    }
    // After an insert the lists hold six entries, and only the first five are written back, so the
    // old fifth place drops off.
    if (is_new_record) {
      for (int k = 0; k < rank_score_define.Length; k++) {
        PlayerPrefs.SetString(rank_score_define[k], "" + ranking[k]);
        PlayerPrefs.SetString(rank_date_define[k], ranking_date[k]);
      }
    }
  }
}
