/*
 * Keeps a score clamped to 0..99999999 and shows it with a pt suffix. The display counts up by 10
 * per frame, overshooting by up to 9 for a single frame before snapping to the exact score. A drop
 * snaps immediately.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public int score;
	private int disp_score;
	private TextMesh text_mesh;
	private string language;

	void Start()
	{
		text_mesh = (TextMesh) gameObject.GetComponent("TextMesh");
		language = Application.systemLanguage.ToString();
	}

	void Update()
	{
		if(disp_score < score)
		{
			disp_score += 10;
			
		}
		else
		{
			disp_score = score;
		}
		
		if(language == "Japanese")
		{
			text_mesh.text = disp_score + "pt";
		}
		else
		{
			text_mesh.text = disp_score + "pt";
		}
	}

	public void AddScore(int p)
	{
		score += p;
		if(score < 0)
		{
			score = 0;
		}
		if(score > 99999999)
		{
			score = 99999999;
		}
	}
}
