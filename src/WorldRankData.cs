/*
 * Displays one world ranking row with a shadow copy of each text. It fades the row out as it moves
 * past TopFade or below BottomFade, and gives full opacity between them.
 */
using UnityEngine;

public class WorldRankData : MonoBehaviour {

	public TextMesh num_text;
	public TextMesh name_text;
	public TextMesh score_text;

	public GameObject text_object;

	public GameObject TopFade;
	public GameObject BottomFade;

	float Alpha = 1.0f;


	// Use this for initialization
	void Start () {
	
	}

	void Update ()
	{
		if(gameObject.transform.position.y>TopFade.transform.position.y){

			if(text_object.gameObject.activeSelf){
				text_object.gameObject.SetActive(false);
			}

			// Alpha drops by half per unit beyond the edge: 1 unit above TopFade gives 0.5, and 2
			// or more gives 0.
			Alpha = 1.0f-((gameObject.transform.position.y-TopFade.transform.position.y)/2);
			if(Alpha < 0)Alpha = 0.0f;
			if(Alpha >= 1.0f)Alpha = 0.0f;
		}
		else if(gameObject.transform.position.y<BottomFade.transform.position.y){

			if(text_object.gameObject.activeSelf){
				text_object.gameObject.SetActive(false);
			}

			Alpha = 1.0f-((BottomFade.transform.position.y-gameObject.transform.position.y)/2);
			if(Alpha < 0)Alpha = 0.0f;
			if(Alpha >= 1.0f)Alpha = 0.0f;
		}
		else{

			if(!text_object.gameObject.activeSelf){
				text_object.gameObject.SetActive(true);
			}

			Alpha = 1.0f;
		}


		//非表示
		if(Alpha <= 0){
			if(text_object.gameObject.activeSelf){
				text_object.gameObject.SetActive(false);
			}
		}

		//表示
		else{
			// A positive Alpha turns the text back on even though it was hidden above, so only
			// rows at Alpha 0 stay hidden.
			if(!text_object.gameObject.activeSelf){
				text_object.gameObject.SetActive(true);
			}
		}


		if(text_object.gameObject.activeSelf){
			num_text.color = new Color(1.0f,1.0f,1.0f,Alpha);
			name_text.color = new Color(1.0f,1.0f,1.0f,Alpha);
			score_text.color = new Color(1.0f,1.0f,1.0f,Alpha);





			// Each of the three text meshes needs a child named ShadowText with a TextMesh. The
			// shadow copies the text every frame and keeps its own colour at half the main alpha.
			TextMesh shadow_num_text = num_text.transform.FindChild("ShadowText").GetComponent<TextMesh>();

			shadow_num_text.color = new Color(shadow_num_text.color.r,shadow_num_text.color.g,shadow_num_text.color.b,Alpha*0.5f);
			shadow_num_text.text = num_text.text;



			TextMesh shadow_name_text = name_text.transform.FindChild("ShadowText").GetComponent<TextMesh>();
			
			shadow_name_text.color = new Color(shadow_name_text.color.r,shadow_name_text.color.g,shadow_name_text.color.b,Alpha*0.5f);
			shadow_name_text.text = name_text.text;




			TextMesh shadow_score_text = score_text.transform.FindChild("ShadowText").GetComponent<TextMesh>();
			
			shadow_score_text.color = new Color(shadow_score_text.color.r,shadow_score_text.color.g,shadow_score_text.color.b,Alpha*0.5f);
			shadow_score_text.text = score_text.text;
		}
	}

	/// <summary>
	/// Sets only the main texts; Update copies them to the shadows.
	/// </summary>
	public void SetRankData(string num,string name,string score)
	{
		num_text.text = num;
		name_text.text = name;
		score_text.text = score;
	}



}
