/*
 * Shows the stored play count, with a 回 suffix on Japanese systems, and slides this object along a
 * Bezier curve that starts 150 units left of HomePosition and ends at HomePosition, advancing on
 * fixed-update ticks.
 */
using UnityEngine;

public class PlayCount : MonoBehaviour {

  public TextMesh play_title_text;
  public TextMesh play_count_text;
  public GameObject HomePosition;

  private Bezier myBezier;
  private const float myInterval = 0.2f;

  private float t = 0;

  private bool move_end;

  private string language;


	// Use this for initialization
	void Start () {
    language = Application.systemLanguage.ToString();
    if (language == "Japanese") {
      play_count_text.text = PlayerPrefs.GetString("PlayCount", "0") + "回";
    } else {
      play_count_text.text = PlayerPrefs.GetString("PlayCount", "0") + "";
    }

    // A nonzero StartTitle skips the slide, because t = 1.2 gives a curve time of 1.0 on the first
    // tick.
    if (PlayerPrefs.GetInt("StartTitle", 0) != 0) {
      t = 1.2f;
    }
	}
	
	// Update is called once per frame
	void FixedUpdate () {
    if (!move_end) {
      Vector3 StartPosition = HomePosition.transform.position;
      StartPosition.x -= 150;

      myBezier = new Bezier(StartPosition, Vector3.left * 30, Vector3.right * 30, HomePosition.transform.position);

      // Curve time lags t by myInterval, so during the first 20 ticks it stays 0 and the object
      // waits at the start. At t = 1.2 it reaches 1.0.
      Vector3 pos = myBezier.GetPointAtTime(t > myInterval ? t - myInterval : 0);
      transform.position = pos;
    }
    if (t < 1.2f) {
      t += 0.01f;
    } else {
      t = 1.2f;
    }
	}
}
