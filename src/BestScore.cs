/*
 * Shows the best stored ranking score with a " pt" suffix, read from the PlayerPrefs key
 * RankingScore1 and shown as "0" when nothing is stored yet.
 */
using UnityEngine;

public class BestScore : MonoBehaviour {

  public TextMesh best_title_text;
  public TextMesh best_score_text;

  private Bezier myBezier;
  private const float myInterval = 0.0f;

  private float t = 0;

  private string language;

  // Use this for initialization
  void Start () {
    language = Application.systemLanguage.ToString();
    if (language == "Japanese") {
      best_score_text.text = PlayerPrefs.GetString("RankingScore1", "0") + " pt";
    } else {
      best_score_text.text = PlayerPrefs.GetString("RankingScore1", "0") + " pt";
    }

    // A nonzero StartTitle preference starts t at 1 instead of 0.
    if (PlayerPrefs.GetInt("StartTitle", 0) != 0) {
      t = 1;
    }
  }
}
