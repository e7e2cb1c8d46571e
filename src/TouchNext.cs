/*
 * Shows a localized label followed by zero to three dots, adding one dot per interval and wrapping
 * back to none.
 */
using UnityEngine;

public class TouchNext : MonoBehaviour {


	int Index;

	public string Japanese = "";
	public string English = "";
	
	string text_string;

	public TextMesh text_mesh;

	int count;


	// Use this for initialization
	void Start () {
		string language = Application.systemLanguage.ToString();
		if(language == "Japanese"){
			text_string = Japanese;
		}
		else{
			text_string = English;
		}
	
	}
	
	void FixedUpdate () {

		count++;
		// count must exceed 20, so each dot count lasts 21 fixed steps before Index moves on and
		// wraps from 3 to 0.
		if(count>20){
			count = 0;
			Index++;
			if(Index > 3){
				Index = 0;
			}
		}

		if(Index == 0){
			text_mesh.text = text_string+"";
		}
		if(Index == 1){
			text_mesh.text = text_string+".";
		}
		if(Index == 2){
			text_mesh.text = text_string+"..";
		}
		if(Index == 3){
			text_mesh.text = text_string+"...";
		}
	}
}
