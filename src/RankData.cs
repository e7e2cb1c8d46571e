using UnityEngine;

/// <summary>
/// Shows one ranking row: place label, date and score.
/// </summary>
public class RankData : MonoBehaviour {

  public TextMesh num_text;
  public TextMesh date_text;
  public TextMesh score_text;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
  
  public void SetRankData(string num, string date, string score) {
    num_text.text = num;
    date_text.text = date;
    score_text.text = score;
  }
}
